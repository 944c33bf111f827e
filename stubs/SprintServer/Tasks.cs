// Stand-in for the Sprint server's task list (SxTaskList: GetTaskList, UpdateTasks), the users of its data
// collection (GetUsersByDCRoles) and a revision's comment and label (UpdateRevisionMetaData), over REST, as 174's
// assignment and revisions dialogs use them. Each project of the revision
// store is a task: its id (ENTITY_ID), number (UNIQUE_ID "<id>:PRJ"), name (TITLE), the e-mail of the user who
// created it (OWNER) and of the user it is assigned to (ASSIGNMENT). A view's filters (column, quoted list of
// values; no value: the column is empty) pick the tasks listed. An update whose original value no longer matches
// the server's is not applied but returned as a conflict. The users (name, e-mail, display name, role) are the
// ones given to AddUser by whoever starts the server.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace SprintServer
{
    public partial class SprintServer
    {
        private readonly List<string[]> _directory = new List<string[]>();
        private readonly Dictionary<long, string> _assigned = new Dictionary<long, string>();

        /// <summary>A user of the data collection: log-in name, e-mail, display name and data-collection role.</summary>
        public void AddUser(string userName, string email, string displayName, string role)
        {
            lock (_directory) _directory.Add(new[] { userName, email, displayName, role });
        }

        /// <summary>The task-list operations; null for any other.</summary>
        private JObject RestTasks(string operation, string user, JObject q)
        {
            switch (operation)
            {
                case "gettasklist":
                    {
                        var res = Result(new Status());
                        res["TableTaskListXML"] = Serialized(TaskList(q["FilterInfo"]?.ToObject<string[][]>()));
                        return res;
                    }
                case "updatetasks":
                    {
                        var conflicts = UpdateTasks(Deserialized((JObject)q["TableTasksToUpdateXML"]));
                        var s = conflicts.Rows.Count == 0 ? new Status() : new Status { Action = 3, Message = "Some tasks were changed by other users." };
                        var res = Result(s);
                        res["ReturnValue"] = true;
                        res["ConflictsTableXML"] = Serialized(conflicts);
                        res["UpdatedTasksTableXML"] = Serialized(TaskList(q["FilterInfo"]?.ToObject<string[][]>()));
                        return res;
                    }
                case "getusersbydcroles":
                    {
                        var header = XElement.Parse((string)q["XmlNodeInput"] ?? "<ElterixML/>").Descendants("params").FirstOrDefault();
                        var roles = ((string)header?.Attribute("roles") ?? "").Split('|');
                        List<string[]> users;
                        lock (_directory) users = _directory.Where(u => roles.Contains(u[3])).ToList();
                        var res = Result(new Status());
                        res["XmlNodeOutput"] = new XElement("users", users.Select(u => new XElement("userInfo",
                            new XElement("email", new XAttribute("value", u[1])), new XElement("displayName", new XAttribute("value", u[2]))))).ToString();
                        return res;
                    }
                case "updaterevisionmetadata":
                    {
                        var revision = Store.All().SelectMany(p => p.Revisions).FirstOrDefault(r => r.Id == (string)q["RevisionID"]);
                        if (revision == null) return Result(Status.Failed(0, $"Revision {(string)q["RevisionID"]} does not exist."));
                        revision.Comment = (string)q["Comments"] ?? "";
                        revision.Label = (string)q["Label"] ?? "";
                        return Result(new Status());
                    }
            }
            return null;
        }

        private string EmailOf(string user)
        {
            lock (_directory) return _directory.FirstOrDefault(u => string.Equals(u[0], user, StringComparison.OrdinalIgnoreCase))?[1] ?? user;
        }

        /// <summary>The tasks that pass every filter, with the columns' layout for the client.</summary>
        private DataTable TaskList(string[][] filters)
        {
            var table = new DataTable("Tasks");
            table.Columns.Add("ENTITY_ID", typeof(int));
            foreach (var c in new[] { "UNIQUE_ID", "TITLE", "OWNER", "ASSIGNMENT" }) table.Columns.Add(c, typeof(string));
            table.PrimaryKey = new[] { table.Columns["ENTITY_ID"] };
            string[][] layout = { new[] { "ENTITY_ID", "Hidden", "0", "", "1" }, new[] { "UNIQUE_ID", "Disabled", "10", "ID", "0" },
                new[] { "TITLE", "Disabled", "25", "Project", "0" }, new[] { "OWNER", "Disabled", "22", "Owner", "0" }, new[] { "ASSIGNMENT", "", "22", "Assigned to", "1" } };
            foreach (var l in layout)
            {
                var p = table.Columns[l[0]].ExtendedProperties;
                p["State"] = l[1]; p["Width"] = l[2]; p["DisplayName"] = l[3]; p["ReturnToServer"] = l[4];
            }
            table.Columns["ASSIGNMENT"].ExtendedProperties["EditorType"] = "DropDown";
            table.Columns["TITLE"].ExtendedProperties["Sort"] = "Ascending";
            foreach (var p in Store.All())
            {
                string assigned;
                lock (_assigned) _assigned.TryGetValue(p.Id, out assigned);
                table.Rows.Add((int)p.Id, p.Id + ":PRJ", p.Name, EmailOf(p.Revisions.First().User), assigned ?? "");
            }
            foreach (var f in filters ?? new string[0][])
            {
                var values = f[1]?.Split(',').Select(v => v.Trim().Trim('\'')).ToList();
                foreach (DataRow r in table.Rows.Cast<DataRow>().ToList())
                    if (values == null ? ((string)r[f[0]]).Length > 0 : !values.Contains(Convert.ToString(r[f[0]])))
                        table.Rows.Remove(r);
            }
            table.AcceptChanges();
            return table;
        }

        /// <summary>Applies each changed value whose original is still the server's; the others come back as conflicts.</summary>
        private DataTable UpdateTasks(DataTable sent)
        {
            var conflicts = new DataTable("Conflicts");
            conflicts.Columns.Add("ENTITY_ID", typeof(int));
            foreach (var c in new[] { "COLUMN_NAME", "UNIQUE_ID", "TITLE", "ORIGINAL_DATA", "LATEST_DATA", "USER_DATA", "ACTION" }) conflicts.Columns.Add(c, typeof(string));
            conflicts.PrimaryKey = new[] { conflicts.Columns["ENTITY_ID"], conflicts.Columns["COLUMN_NAME"] };
            conflicts.Columns["ENTITY_ID"].ExtendedProperties["State"] = "Hidden";
            foreach (DataRow row in sent.Rows.Cast<DataRow>().Where(r => r.RowState == DataRowState.Modified))
            {
                long id = Convert.ToInt64(row["ENTITY_ID"]);
                var project = Store.Find(id);
                if (project == null)
                {
                    conflicts.Rows.Add((int)id, "", id + ":PRJ", "", "", "", "", "");
                    continue;
                }
                lock (_assigned)
                {
                    string latest;
                    _assigned.TryGetValue(id, out latest);
                    latest = latest ?? "";
                    string original = Convert.ToString(row["ASSIGNMENT", DataRowVersion.Original]), wanted = Convert.ToString(row["ASSIGNMENT"]);
                    if (original == wanted) continue;
                    if (original == latest) _assigned[id] = wanted;
                    else conflicts.Rows.Add((int)id, "ASSIGNMENT", id + ":PRJ", project.Name, original, latest, wanted, "");
                }
            }
            conflicts.AcceptChanges();
            return conflicts;
        }

        private static DataTable Deserialized(JObject table)
        {
            var set = new DataSet();
            set.ReadXmlSchema(new StringReader(Encoding.UTF32.GetString(Convert.FromBase64String((string)table["SchemaB64"]))));
            set.ReadXml(new StringReader(Encoding.UTF32.GetString(Convert.FromBase64String((string)table["DiffB64"]))), XmlReadMode.DiffGram);
            return set.Tables[0];
        }
    }

    public partial class Revisions
    {
        public List<Project> All()
        {
            lock (_projects) return _projects.ToList();
        }
    }
}
