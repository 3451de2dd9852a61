/*
 * Lets the presentation model hand itself to its view as the binding source.
 */
using System.Windows;

namespace EditableListboxApp.Modules.Weebit.Views
{
    public interface IWeebitEditor
    {
        void SetModel(EditorPresentationModel model);
    }
}
