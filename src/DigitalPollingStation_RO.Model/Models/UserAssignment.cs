namespace DigitalPollingStation_RO.Model.Models
{
    /// <summary>
    /// One role that a user holds at the named polling stations for one election.
    /// </summary>
    public class UserAssignment
    {
        public int AssignmentId { get; set; }
        public string Role { get; set; } = string.Empty;
        public string Election { get; set; } = string.Empty;
        public string PollingStation { get; set; } = string.Empty;
    }
}
