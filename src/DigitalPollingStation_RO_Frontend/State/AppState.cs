namespace DigitalPollingStation_RO_Frontend.State
{
    /// <summary>
    /// State shared by the components of one circuit; registered as scoped in Program.cs.
    /// </summary>
    public class AppState
    {
    }
}
