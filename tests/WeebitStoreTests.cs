/*
 * Exercises WeebitService against its XML data file. A weebit written by one instance is read back
 * by a fresh one. A duplicate name is refused and reported as an Error from "WeebitSvc". Updates
 * are written and published. WeebitData validation is read through IDataErrorInfo.
 */
using System.Drawing;
using System.Linq;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weebit.Services;
using Xunit;

namespace WidgeNet2.Tests
{
    public class WeebitStoreTests : DataFileTest
    {
        private readonly RecordingStatusService status = new RecordingStatusService();

        [Fact]
        public void NewWeebitSurvivesReload()
        {
            WeebitData bolt = Weebit("bolt", "hex bolt");
            // A color and a non-default type are set, so the reload has to carry them rather than
            // fall back to defaults.
            bolt.WeebitColor = Color.Red;
            bolt.WeebitType = WeebitType.Custom;
            Assert.True(new WeebitService(new EventAggregator(), status).NewWeebit(bolt));

            // A second instance with its own aggregator can only know what the first one wrote to
            // the file.
            WeebitData stored = new WeebitService(new EventAggregator(), status).GetWeebit("bolt");

            Assert.Equal("hex bolt", stored.Description);
            Assert.Equal("3", stored.Length);
            // Compared through ToArgb, since Color equality also compares the name and known-color
            // state, which a color rebuilt from stored data need not share with Color.Red.
            Assert.Equal(Color.Red.ToArgb(), stored.WeebitColor.ToArgb());
            Assert.Equal(WeebitType.Custom, stored.WeebitType);
            // A successful add reports no status message.
            Assert.Empty(status.Messages);
        }

        [Fact]
        public void DuplicateNameIsRefusedAndReported()
        {
            WeebitService service = new WeebitService(new EventAggregator(), status);
            Assert.True(service.NewWeebit(Weebit("bolt", "hex bolt")));

            Assert.False(service.NewWeebit(Weebit("bolt", "other bolt")));

            // The refused add leaves exactly one "bolt" stored and adds exactly one message.
            Assert.Equal(new[] { "bolt" }, service.GetWeebitNames());
            StatusMsg msg = Assert.Single(status.Messages);
            Assert.Equal(StateIndicator.Error, msg.state);
            Assert.Equal("WeebitSvc", msg.sender);
        }

        [Fact]
        public void UpdateIsStoredAndPublished()
        {
            EventAggregator events = new EventAggregator();
            WeebitData published = null;
            events.GetEvent<WeebitUpdatedEvent>().Subscribe(w => published = w, ThreadOption.UIThread);
            WeebitService service = new WeebitService(events, status);
            service.NewWeebit(Weebit("bolt", "hex bolt"));
            WeebitData bolt = Weebit("bolt", "long bolt");
            bolt.Length = "9";

            Assert.True(service.UpdateWeebit(bolt));

            // Assert.Same shows the event carries the very object passed to UpdateWeebit.
            Assert.Same(bolt, published);
            // A fresh instance reading the new values proves the update reached the file.
            WeebitData stored = new WeebitService(new EventAggregator(), status).GetWeebits().Single();
            Assert.Equal("long bolt", stored.Description);
            Assert.Equal("9", stored.Length);

            bolt.Description = "wide bolt";
            bolt.Width = "wide";
            // "wide" isn't a valid width, so the update is refused. The stored description stays
            // "long bolt" even though the caller's object now says "wide bolt".
            Assert.False(service.UpdateWeebit(bolt));
            Assert.Equal("long bolt", service.GetWeebit("bolt").Description);
        }

        [Fact]
        public void ValidationMessagesAndIsValid()
        {
            WeebitData weebit = new WeebitData();
            System.ComponentModel.IDataErrorInfo errors = weebit;
            weebit.Width = "wide";

            // Empty required fields give "Enter" plus the field name, while Width holds text and
            // so gets "Invalid entry." instead.
            Assert.Equal("Enter Name", errors["Name"]);
            Assert.Equal("Enter Description", errors["Description"]);
            Assert.Equal("Enter Length", errors["Length"]);
            Assert.Equal("Invalid entry.", errors["Width"]);
            Assert.False(weebit.IsValid());

            weebit = Weebit("bolt", "hex bolt");
            errors = weebit;
            // A null message means the field has no error.
            Assert.Null(errors["Name"]);
            Assert.Null(errors["Height"]);
            Assert.True(weebit.IsValid());
            // Emptying Height alone is enough to make the weebit invalid.
            weebit.Height = "";
            Assert.False(weebit.IsValid());
        }
    }
}
