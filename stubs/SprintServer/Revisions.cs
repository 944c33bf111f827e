// Stand-in for the Sprint (SalesXpert) revision-control server: the revision store both front ends
// (REST for 046, SOAP for 009's legacy proxies) work on. Projects, their revisions and check-outs are
// kept in memory as the client sends them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SprintServer
{
    /// <summary>The outcome of one call: the SX status codes (SxActionStatusEnum, SxDetailedActionStatusEnum).</summary>
    public class Status
    {
        public const int Fail = 1, Success = 2;
        public const int CheckoutFail_MeCheckedout = 2, CheckoutFail_OthersCheckedout = 3, CheckinFail_NotLatest = 4,
            CheckinFail_NotCheckedout = 5, CreateProjectFail_NameExist = 6, ProjectNotExist = 7;
        public int Action = Success, Detailed;
        public string Message = "";
        public bool Ok => Action == Success;
        public static Status Failed(int detailed, string message) => new Status { Action = Fail, Detailed = detailed, Message = message };
    }

    public class Revision
    {
        public string Id, User, Comment, Label;
        public int Version;
        public DateTime Date;
    }

    public class Project
    {
        public long Id;
        public string Name;
        public readonly List<Revision> Revisions = new List<Revision>();
        public string CheckoutRev, CheckoutUser;
        public string Latest => Revisions.Count == 0 ? "" : Revisions.Last().Id;
    }

    public partial class Revisions
    {
        private readonly List<Project> _projects = new List<Project>();
        private long _nextId = 1000;
        private int _nextCheckout = 1;
        private int _nextRevision;

        public Project Find(long id) { lock (_projects) return _projects.FirstOrDefault(p => p.Id == id); }

        /// <summary>Creates each named project with an empty first revision and checks it out to the user.</summary>
        public Status CreateAndCheckout(string user, string[] names, out string[] ids, out string checkoutRev, out string baselineRev)
        {
            ids = null; checkoutRev = baselineRev = null;
            lock (_projects)
            {
                if (names == null || names.Length == 0 || names.Any(string.IsNullOrEmpty))
                    return Status.Failed(0, "No project name given.");
                var taken = names.FirstOrDefault(n => _projects.Any(p => string.Equals(p.Name, n, StringComparison.OrdinalIgnoreCase)));
                if (taken != null) return Status.Failed(Status.CreateProjectFail_NameExist, $"A project named '{taken}' already exists.");
                var made = names.Select(n => new Project { Id = ++_nextId, Name = n }).ToList();
                checkoutRev = "CO" + _nextCheckout++;
                foreach (var p in made)
                {
                    p.Revisions.Add(new Revision { Id = (++_nextRevision).ToString(), User = user, Version = 0, Date = DateTime.Now, Comment = "Created", Label = "" });
                    p.CheckoutRev = checkoutRev; p.CheckoutUser = user;
                    _projects.Add(p);
                }
                ids = made.Select(p => p.Id.ToString()).ToArray();
                baselineRev = made[0].Latest;
                return new Status();
            }
        }

        /// <summary>Checks out the project given by its id, or else by one of its revisions (the SOAP call sends only that).</summary>
        public Status Checkout(string user, long projectId, string baselineRev, out string checkoutRev)
        {
            checkoutRev = null;
            lock (_projects)
            {
                var p = Find(projectId) ?? _projects.FirstOrDefault(x => x.Revisions.Any(r => r.Id == baselineRev));
                if (p == null) return Status.Failed(Status.ProjectNotExist, $"Project {(projectId != 0 ? projectId.ToString() : baselineRev)} does not exist.");
                if (p.CheckoutUser != null)
                    return string.Equals(p.CheckoutUser, user, StringComparison.OrdinalIgnoreCase)
                        ? Status.Failed(Status.CheckoutFail_MeCheckedout, "The project is already checked out to you.")
                        : Status.Failed(Status.CheckoutFail_OthersCheckedout, $"The project is checked out by {p.CheckoutUser}.");
                p.CheckoutRev = checkoutRev = "CO" + _nextCheckout++;
                p.CheckoutUser = user;
                return new Status();
            }
        }

        /// <summary>Records a new revision on the project the check-out belongs to, when it was made from the latest one.</summary>
        public Status Checkin(string user, string baselineRev, string checkoutRev, string comment, string label, out string newRev)
        {
            newRev = null;
            lock (_projects)
            {
                var p = _projects.FirstOrDefault(x => x.CheckoutRev != null && x.CheckoutRev == checkoutRev);
                if (p == null || !string.Equals(p.CheckoutUser, user, StringComparison.OrdinalIgnoreCase))
                    return Status.Failed(Status.CheckinFail_NotCheckedout, "The project is not checked out to you.");
                if (!string.IsNullOrEmpty(baselineRev) && baselineRev != p.Latest)
                    return Status.Failed(Status.CheckinFail_NotLatest, $"Revision {baselineRev} is not the latest ({p.Latest}).");
                int version = p.Revisions.Last().Version + 1;
                p.Revisions.Add(new Revision { Id = (++_nextRevision).ToString(), User = user, Version = version, Date = DateTime.Now, Comment = comment ?? "", Label = label ?? "" });
                p.CheckoutRev = p.CheckoutUser = null;
                newRev = p.Latest;
                return new Status();
            }
        }

        /// <summary>The project's revisions, newest first; predicate mode 0 keeps the top rows, mode 1 the dates in range, any other all.</summary>
        public Status GetRevisions(long projectId, int mode, int top, DateTime from, DateTime to, out DataTable table)
        {
            table = null;
            var p = Find(projectId);
            if (p == null) return Status.Failed(Status.ProjectNotExist, $"Project {projectId} does not exist.");
            table = new DataTable("Revisions");
            foreach (var c in new[] { "REVISION_ID", "USER_NAME", "COMMENT", "LABEL" }) table.Columns.Add(c, typeof(string));
            table.Columns.Add("VERSION", typeof(string));
            table.Columns.Add("DATE_CHECKIN", typeof(DateTime));
            // How the client lays the columns out: the logical name of each, its width in characters, the id hidden.
            var widths = new Dictionary<string, int> { ["USER_NAME"] = 12, ["COMMENT"] = 30, ["LABEL"] = 10, ["VERSION"] = 7, ["DATE_CHECKIN"] = 18 };
            foreach (DataColumn c in table.Columns)
            {
                int width;
                c.ExtendedProperties["ColumnDBName"] = c.ColumnName;
                c.ExtendedProperties["Width"] = (widths.TryGetValue(c.ColumnName, out width) ? width : 0).ToString();
            }
            table.Columns["REVISION_ID"].ExtendedProperties["State"] = "Hidden";
            IEnumerable<Revision> revs;
            lock (_projects) revs = p.Revisions.AsEnumerable().Reverse().ToList();
            if (mode == 0 && top > 0) revs = revs.Take(top);
            if (mode == 1) revs = revs.Where(r => r.Date >= from && r.Date <= to);
            foreach (var r in revs) table.Rows.Add(r.Id, r.User, r.Comment, r.Label, r.Version, r.Date);
            table.AcceptChanges();
            return new Status();
        }

        /// <summary>The project (given by id or name) as a one-level hierarchy: its id and short name.</summary>
        public Status GetHierarchy(string project, out string xml)
        {
            xml = null;
            long id;
            Project p;
            lock (_projects) p = long.TryParse(project, out id) ? Find(id) : _projects.FirstOrDefault(x => string.Equals(x.Name, project, StringComparison.OrdinalIgnoreCase));
            if (p == null) return Status.Failed(Status.ProjectNotExist, $"Project {project} does not exist.");
            xml = new System.Xml.Linq.XElement("project", new System.Xml.Linq.XAttribute("id", p.Id), new System.Xml.Linq.XAttribute("shortName", p.Name)).ToString();
            return new Status();
        }
    }
}
