/*
 * Holds a curriculum id and name pair for binding; both setters go through RaiseAndSetIfChanged,
 * so a notice goes out only on an actual change.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableResourceClassView : BindableViewBase
    {
        string _curriculumId;
        public string CurriculumId
        {
            get => _curriculumId;
            set => this.RaiseAndSetIfChanged(ref _curriculumId, value);
        }

        string _curriculumName;
        public string CurriculumName
        {
            get => _curriculumName;
            set => this.RaiseAndSetIfChanged(ref _curriculumName, value);
        }
    }
}
