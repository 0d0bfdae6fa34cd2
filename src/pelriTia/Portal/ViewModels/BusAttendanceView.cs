namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// When the bus picked the child up on one trip.
    /// </summary>
    public class BusAttendanceView
    {
        public string PickUpDate { get; set; }
        public string PickUpTime { get; set; }
    }
}
