/*
 * Holds a module's code, name and image address for display; each value is set through
 * RaiseAndSetIfChanged, so a bound view refreshes only on an actual change.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableModuleStructureView : BindableViewBase
    {
        string _moduleCode;
        public string ModuleCode
        {
            get => _moduleCode;
            set => this.RaiseAndSetIfChanged(ref _moduleCode, value);
        }

        string _moduleName;
        public string ModuleName
        {
            get => _moduleName;
            set => this.RaiseAndSetIfChanged(ref _moduleName, value);
        }

        string _moduleImageUrl;
        public string ModuleImageUrl
        {
            get => _moduleImageUrl;
            set => this.RaiseAndSetIfChanged(ref _moduleImageUrl, value);
        }
    }
}
