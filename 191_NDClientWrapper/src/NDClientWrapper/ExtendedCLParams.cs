/*
 * Optional connect settings: initial commands, KB method flag and prompt-change command.
 */
namespace NDClientWrapper;

public class ExtendedCLParams
{
    public string[] InitialCommands;

    public bool UseKBMethod { get; set; }
    public string ChangePromptCommand { get; set; }
}
