/*
 * Contract that lets a presentation model hand itself to its view.
 */
namespace WidgeNet2.Modules.Solution.Views
{
    public interface ISolutionView
    {
        void SetModel(SolutionPresentationModel model);
    }
}
