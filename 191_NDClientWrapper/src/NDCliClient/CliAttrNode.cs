/*
 * Plain data holder pairing a prefix and a name with a privileged flag.
 */
namespace NDCliClient;

public class CliAttrNode
{
    public string Pref { get; set; }
    public string Name { get; set; }
    public bool IsPrivileged { get; set; }
}
