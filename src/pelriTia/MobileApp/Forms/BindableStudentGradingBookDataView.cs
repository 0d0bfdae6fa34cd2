using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableStudentGradingBookDataView : BindableViewBase
    {
        object _effortsResultModel;
        public object EffortsResultModel
        {
            get => _effortsResultModel;
            set => this.RaiseAndSetIfChanged(ref _effortsResultModel, value);
        }

        object _resultModel;
        public object ResultModel
        {
            get => _resultModel;
            set => this.RaiseAndSetIfChanged(ref _resultModel, value);
        }

        object _marksEntryModel;
        public object MarksEntryModel
        {
            get => _marksEntryModel;
            set => this.RaiseAndSetIfChanged(ref _marksEntryModel, value);
        }

        object _elementPropertiesModel;
        public object ElementPropertiesModel
        {
            get => _elementPropertiesModel;
            set => this.RaiseAndSetIfChanged(ref _elementPropertiesModel, value);
        }
    }
}
