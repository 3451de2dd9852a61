/*
 * View contract the presentation model uses to attach itself to its editor.
 */
namespace WidgeNet2.Modules.Weeble.Views
{
    public interface IWeebleEditor
    {
        void SetModel(WeeblePresentationModel model);
    }
}
