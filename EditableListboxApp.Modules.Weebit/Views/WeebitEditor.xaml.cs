/*
 * Code-behind of the editor view; SetModel makes the presentation model the DataContext that the
 * XAML bindings read from, and ViewName is a fixed label.
 */
using System.Windows.Controls;

namespace EditableListboxApp.Modules.Weebit.Views
{
    public partial class WeebitEditor : UserControl, IWeebitEditor
    {
        public WeebitEditor()
        {
            InitializeComponent();
        }

        public string ViewName
        {
            get
            {
                return "Weebit Editor";
            }
        }

        #region IWeebitEditor Members

        public void SetModel(EditorPresentationModel model)
        {
            this.DataContext = model;
        }

        #endregion
    }
}
