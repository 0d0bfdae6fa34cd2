/*
 * A pick-list entry: an identifier and a display name, both strings.
 */
namespace pelriTia.Common.ViewModels
{
    public class PickListItem
    {
        public string ItemId { get; set; }
        public string ItemName { get; set; }
    }
}
