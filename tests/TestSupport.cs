/*
 * Shared test helpers. xUnit builds a new test-class instance for each test, so DataFileTest's
 * constructor clears both XML data files before every test. Weebit builds a WeebitData that passes
 * validation, and the recording status service and editor views replace the status window and UI.
 */
using System.Collections.Generic;
using System.IO;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weebit.Services;
using WidgeNet2.Modules.Weebit.Views;
using WidgeNet2.Modules.Weeble.Services;
using WidgeNet2.Modules.Weeble.Views;
using Xunit;

// The services share their data files beside the assemblies.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WidgeNet2.Tests
{
    /// <summary>
    /// Starts each test from no data file, with the services' own paths.
    /// </summary>
    public abstract class DataFileTest
    {
        protected DataFileTest()
        {
            // File.Delete doesn't throw when the file is missing, so a first run with no data
            // files still passes this point.
            File.Delete(Path.GetDirectoryName(typeof(WeebitService).Assembly.Location) + @"\WeebitData.xml");
            File.Delete(Path.GetDirectoryName(typeof(WeebleService).Assembly.Location) + @"\WeebleData.xml");
        }

        protected static WeebitData Weebit(string name, string description)
        {
            WeebitData weebit = new WeebitData();
            weebit.Name = name;
            weebit.Description = description;
            // All three dimensions are filled, because IsValid fails as soon as one of them is
            // empty.
            weebit.Length = "3";
            weebit.Width = "2";
            weebit.Height = "1";
            weebit.WeebitType = WeebitType.Standard;
            return weebit;
        }
    }

    public class RecordingStatusService : ISysStatusService
    {
        /// <summary>
        /// Messages are kept in arrival order, so tests can assert on their count, state and
        /// sender.
        /// </summary>
        public readonly List<StatusMsg> Messages = new List<StatusMsg>();

        public void ProcessMessage(StatusMsg msg)
        {
            Messages.Add(msg);
        }
    }

    public class TestWeebitEditor : IWeebitEditor
    {
        /// <summary>
        /// Keeps the model handed over by SetModel; TestWeebleEditor ignores its model.
        /// </summary>
        public WeebitPresentationModel Model;

        public void SetModel(WeebitPresentationModel model)
        {
            Model = model;
        }
    }

    public class TestWeebleEditor : IWeebleEditor
    {
        public void SetModel(WeeblePresentationModel model)
        {
        }
    }
}
