/*
 * Drives WeeblePresentationModel against a real WeebleService and an aggregator shared with a
 * WeebitService. A created weebit shows up in the model, a weeble is built with one part and then
 * edited, and cancel either discards a new weeble or restores a stored one.
 */
using Microsoft.Practices.Composite.Events;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weebit.Services;
using WidgeNet2.Modules.Weeble.Services;
using WidgeNet2.Modules.Weeble.Views;
using Xunit;

namespace WidgeNet2.Tests
{
    public class WeebleEditorTests : DataFileTest
    {
        private readonly EventAggregator events = new EventAggregator();
        private readonly RecordingStatusService status = new RecordingStatusService();
        private readonly WeebleService weebles;
        private readonly WeeblePresentationModel model;

        public WeebleEditorTests()
        {
            // Built in the constructor body, so both are created only after DataFileTest has
            // deleted the data files.
            weebles = new WeebleService(status);
            model = new WeeblePresentationModel(new TestWeebleEditor(), events, weebles);
        }

        /// <summary>
        /// Runs the whole creation flow: enter New, fill name and description, focus a weebit, add
        /// it as a part, then save.
        /// </summary>
        private void NewFrame(string weebitName)
        {
            model.NewButtonCommand.Execute(null);
            model.Name = "frame";
            model.Description = "base frame";
            model.FocusWeebit = weebitName;
            model.AddButtonCommand.Execute(null);
            model.SaveButtonCommand.Execute(null);
        }

        [Fact]
        public void CreatedWeebitIsAddedToNewWeebleThenEdited()
        {
            // The model existed before "bolt" was created, yet lists it; the WeebitService was
            // given the same aggregator the model was given.
            new WeebitService(events, status).NewWeebit(Weebit("bolt", "hex bolt"));
            Assert.Equal(new[] { "bolt" }, model.WeebitNames);
            // Add stays disabled outside edit, even with a weebit available.
            Assert.False(model.AddButtonCommand.CanExecute(null));

            NewFrame("bolt");

            Assert.Equal(new[] { "frame" }, model.WeebleNames);
            // The stored recipe holds exactly one part, named after the focused weebit.
            WeebleItem part = Assert.Single(weebles.GetWeeble("frame").Recipe);
            Assert.Equal("bolt", part.WeebitName);

            model.SelectedWeeble = "frame";
            model.EditButtonCommand.Execute(null);
            // Editing a stored weeble locks its name, and Add stays disabled.
            Assert.False(model.IsNameEnabled);
            Assert.False(model.AddButtonCommand.CanExecute(null));
            model.Description = "steel frame";
            model.SaveButtonCommand.Execute(null);

            Assert.Equal("steel frame", weebles.GetWeeble("frame").Description);
            // No step of the flow may raise a status message.
            Assert.Empty(status.Messages);
        }

        [Fact]
        public void CancelDropsNewWeebleAndRestoresStoredOne()
        {
            // Edit is disabled while no weeble is selected.
            Assert.False(model.EditButtonCommand.CanExecute(null));
            model.NewButtonCommand.Execute(null);
            model.Name = "draft";
            model.CancelButtonCommand.Execute(null);
            // Cancelling a new weeble clears the entered name and stores nothing.
            Assert.Null(model.Name);
            Assert.Empty(weebles.GetWeebleNames());

            // No weebit named "bolt" exists in this test, yet the frame is saved, as the later
            // edit finds it.
            NewFrame("bolt");
            model.SelectedWeeble = "frame";
            model.EditButtonCommand.Execute(null);
            model.Description = "changed";
            model.CancelButtonCommand.Execute(null);

            // Cancel brings back the stored "base frame" and ends edit, which enables New again.
            Assert.Equal("base frame", model.Description);
            Assert.True(model.NewButtonCommand.CanExecute(null));
        }
    }
}
