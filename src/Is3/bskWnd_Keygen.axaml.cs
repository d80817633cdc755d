using Avalonia.Controls;
using Obnero;
using cyrivio;

namespace Is3 {
    public partial class bskWnd_Keygen : MyDialogPresenter {
        vmKeygen modelBu;

        public bskWnd_Keygen() {
            InitializeComponent();

            modelBu = new vmKeygen();
            // Every binding in this dialog, including the Generate button's command, resolves
            // against this model.
            DataContext = modelBu;
        }
    }
}
