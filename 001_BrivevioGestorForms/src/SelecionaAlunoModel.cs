using System.ComponentModel;

namespace Brivevio.Gestor.Forms
{
    public class SelecionaAlunoModel : INotifyPropertyChanged
    {
        bool _isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public string ra { get; set; }
        public string nome { get; set; }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
            }
        }
    }
}
