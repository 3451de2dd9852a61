/*
 * Declares an editor view that receives its WeebitPresentationModel through SetModel.
 */
namespace WidgeNet2.Modules.Weebit.Views
{
    public interface IWeebitEditor
    {
        void SetModel(WeebitPresentationModel model);
    }
}
