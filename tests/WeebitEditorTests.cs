/*
 * Drives WeebitPresentationModel through its commands as the editor UI would, against a real
 * WeebitService. Each test checks list items, command enablement, stored values and published
 * events.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weebit.Services;
using WidgeNet2.Modules.Weebit.Views;
using Xunit;

namespace WidgeNet2.Tests
{
    public class WeebitEditorTests : DataFileTest
    {
        private readonly EventAggregator events = new EventAggregator();
        private readonly RecordingStatusService status = new RecordingStatusService();
        private readonly WeebitService service;

        public WeebitEditorTests()
        {
            // Built in the constructor body rather than in a field initializer, which C# runs
            // before the base constructor, so the service is created only after the data files are
            // deleted.
            service = new WeebitService(events, status);
        }

        [Fact]
        public void NewFilledAndSavedIsStoredAndPublished()
        {
            WeebitData created = null;
            // Records the created event's payload for the later name check.
            events.GetEvent<WeebitCreatedEvent>().Subscribe(w => created = w, ThreadOption.UIThread);
            WeebitPresentationModel model = new WeebitPresentationModel(new TestWeebitEditor(), service);
            // Save starts disabled because nothing is in edit.
            Assert.False(model.SaveButtonCommand.CanExecute(null));
            List<string> changed = new List<string>();
            model.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // New appends one empty item, which this test then fills in, and raises
            // PropertyChanged for SelectorVisibility.
            model.NewButtonCommand.Execute(null);
            Assert.Contains("SelectorVisibility", changed);
            WeebitViewModel item = model.WeebitListItems.Single();
            item.Name = "bolt";
            item.Description = "hex bolt";
            item.Length = "3";
            item.Width = "2";
            item.Height = "1";
            // The type is entered as the string "Custom" and is stored as WeebitType.Custom.
            item.GSWeebitType = "Custom";
            // While a new item is in edit, New is disabled; a successful save enables it again.
            Assert.False(model.NewButtonCommand.CanExecute(null));
            model.SaveButtonCommand.Execute(null);

            Assert.Equal("bolt", created.Name);
            Assert.Equal(WeebitType.Custom, service.GetWeebit("bolt").WeebitType);
            Assert.True(model.NewButtonCommand.CanExecute(null));

            // a refused duplicate stays in edit, to be corrected or cancelled
            model.NewButtonCommand.Execute(null);
            model.WeebitListItems.Last().Name = "bolt";
            model.SaveButtonCommand.Execute(null);
            // The refused save leaves Save enabled, so the duplicate item is still in edit.
            Assert.True(model.SaveButtonCommand.CanExecute(null));
            model.CancelButtonCommand.Execute(null);
            // Cancel drops the unsaved item, leaving only the very item saved first.
            Assert.Equal(new[] { item }, model.WeebitListItems);
        }

        [Fact]
        public void CancelRestoresStoredValuesAndDropsNewWeebit()
        {
            service.NewWeebit(Weebit("bolt", "hex bolt"));
            WeebitPresentationModel model = new WeebitPresentationModel(new TestWeebitEditor(), service);
            WeebitViewModel item = model.WeebitListItems.Single();
            // Select stays disabled until an item has focus.
            Assert.False(model.SelectButtonCommand.CanExecute(null));

            model.FocusWeebitItem = item;
            model.SelectButtonCommand.Execute(null);
            Assert.True(item.IsItemEnabled);
            // Selecting a stored item opens it for editing but locks its name, by which the store
            // looks weebits up.
            Assert.False(item.IsNameEnabled);
            item.Description = "changed";
            model.CancelButtonCommand.Execute(null);

            // Cancel rolls the description back to the stored "hex bolt" and ends edit.
            Assert.Equal("hex bolt", item.Description);
            Assert.False(item.IsItemEnabled);

            model.NewButtonCommand.Execute(null);
            model.FocusWeebitItem = model.WeebitListItems.Last();
            // Select stays disabled while a new item is in edit, even with focus on that item.
            Assert.False(model.SelectButtonCommand.CanExecute(null));
            model.CancelButtonCommand.Execute(null);

            Assert.Equal(new[] { item }, model.WeebitListItems);
        }
    }
}
