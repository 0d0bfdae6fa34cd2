/*
 * A child as a pick-list item: id, name and a birthday message.
 */
namespace pelriTia.Portal.ViewModels
{
    public class StudentPickListItem
    {
        public string ItemId { get; set; }
        public string ItemName { get; set; }
        public string BirthdayNotficationMessage { get; set; }
    }
}
