/*
 * Presentation model that holds its view and passes itself to that view when constructed.
 */
namespace WidgeNet2.Modules.Solution.Views
{
    public class SolutionPresentationModel
    {
        #region Fields

        private ISolutionView m_View;

        #endregion

        #region Construction

        public SolutionPresentationModel(ISolutionView view)
        {
            View = view;
            // The view is assigned before SetModel, so the model already points back to the view
            // when the view receives it.
            View.SetModel(this);
        }

        #endregion

        #region Properties

        public ISolutionView View
        {
            get { return m_View; }
            set { m_View = value; }
        }

        #endregion
    }
}
