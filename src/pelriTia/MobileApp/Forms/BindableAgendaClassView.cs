/*
 * Binds a class's id and name, raising ReactiveUI property-change notifications when either value
 * changes.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableAgendaClassView : BindableViewBase
    {
        int _classId;
        public int ClassId
        {
            get => _classId;
            set => this.RaiseAndSetIfChanged(ref _classId, value);
        }

        string _className;
        public string ClassName
        {
            get => _className;
            set => this.RaiseAndSetIfChanged(ref _className, value);
        }
    }
}
