// A data file the Sprint stand-in reads when its command line names it (SprintData.txt ships beside it): the users
// of the data collection (AddUser) and projects checked in by their owners, one a line, tab-separated, '#' comments:
//   user     <log-in name> <e-mail> <display name> <data-collection role>
//   project  <owner> <name> [<comment> <label>] ...   (created, then checked in once per comment and label)
using System.IO;
using System.Linq;

namespace SprintServer
{
    public partial class SprintServer
    {
        public void Load(string path)
        {
            foreach (string[] f in File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l => l.Split('\t')))
            {
                if (f[0] == "user" && f.Length == 5) AddUser(f[1], f[2], f[3], f[4]);
                else if (f[0] == "project" && f.Length >= 3 && f.Length % 2 == 1)
                {
                    string[] ids; string co, rev;
                    Store.CreateAndCheckout(f[1], new[] { f[2] }, out ids, out co, out rev);
                    for (int i = 3; i < f.Length; i += 2)
                    {
                        if (co == null) Store.Checkout(f[1], long.Parse(ids[0]), rev, out co);
                        Store.Checkin(f[1], rev, co, f[i], f[i + 1], out rev);
                        co = null;
                    }
                }
                else throw new InvalidDataException("Bad line in " + path + ": " + string.Join("\t", f));
            }
        }
    }
}
