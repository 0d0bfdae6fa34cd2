/*
 * A course of the child, given by its id and name.
 */
namespace pelriTia.Portal.ViewModels
{
    public class ResourceClassView
    {
        public string CurriculumId { get; set; }
        public string CurriculumName { get; set; }
    }
}
