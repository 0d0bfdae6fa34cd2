/*
 * One entry of a login answer's MenuStructureList: a module's code, name and image link.
 */
namespace pelriTia.Common.ViewModels
{
    public class ModuleStructureView
    {
        public string ModuleCode { get; set; }
        public string ModuleName { get; set; }
        public string ModuleImageUrl { get; set; }
    }
}
