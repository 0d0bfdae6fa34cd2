namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A child's buses: the pick-up (to school) and drop-off (from school) trips.
    /// </summary>
    public class BusTrackingView
    {
        public string PickupDate { get; set; }
        public string PickUpBusNumber { get; set; }
        public string PickUpBusDriverName { get; set; }
        public string PickUpBusDriverTelephone { get; set; }
        public string DropOffDate { get; set; }
        public string DropOffBusNumber { get; set; }
        public string DropOffBusDriverName { get; set; }
        public string DropOffBusDriverTelephone { get; set; }
    }
}
