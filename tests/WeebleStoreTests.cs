/*
 * Checks WeebleService persistence. A weeble with a two-part recipe survives reload by a fresh
 * instance, edits to a description and a part position are written back, and an update naming an
 * unknown part ID is refused and reported as an Error from "WeebleSvc".
 */
using WidgeNet2.Infrastructure;
using WidgeNet2.Modules.Weeble.Services;
using Xunit;

namespace WidgeNet2.Tests
{
    public class WeebleStoreTests : DataFileTest
    {
        private readonly RecordingStatusService status = new RecordingStatusService();

        /// <summary>
        /// The two parts differ in name, position and rotation, so a reload shows both their order
        /// and each field.
        /// </summary>
        private static WeebleData Frame()
        {
            WeebleData frame = new WeebleData();
            frame.Name = "frame";
            frame.Description = "base frame";
            frame.Recipe = new[]
            {
                new WeebleItem { WeebitName = "bolt", CenterX = 1, CenterY = 2 },
                new WeebleItem { WeebitName = "plate", IsRotated = true }
            };
            return frame;
        }

        [Fact]
        public void NewWeebleWithPartsSurvivesReload()
        {
            Assert.True(new WeebleService(status).NewWeeble(Frame()));

            WeebleData stored = new WeebleService(status).GetWeeble("frame");

            Assert.Equal("base frame", stored.Description);
            Assert.Equal(2, stored.Recipe.Length);
            Assert.Equal("bolt", stored.Recipe[0].WeebitName);
            // CenterY holds a float, hence 2f.
            Assert.Equal(2f, stored.Recipe[0].CenterY);
            Assert.True(stored.Recipe[1].IsRotated);
            Assert.Empty(status.Messages);
        }

        [Fact]
        public void UpdateOfDescriptionAndPartIsStored()
        {
            WeebleService service = new WeebleService(status);
            service.NewWeeble(Frame());
            // The update starts from GetWeeble's copy rather than Frame(), whose parts have no ID
            // set by the test; the refused update below shows that parts are matched by ID.
            WeebleData frame = service.GetWeeble("frame");
            frame.Description = "steel frame";
            frame.Recipe[1].CenterX = 5;

            Assert.True(service.UpdateWeeble(frame));

            WeebleData stored = new WeebleService(status).GetWeeble("frame");
            Assert.Equal("steel frame", stored.Description);
            Assert.Equal(5f, stored.Recipe[1].CenterX);
            // Moving a part leaves its weebit name unchanged.
            Assert.Equal("plate", stored.Recipe[1].WeebitName);
        }

        [Fact]
        public void UnknownPartIdIsRefusedAndReported()
        {
            WeebleService service = new WeebleService(status);
            service.NewWeeble(Frame());
            WeebleData frame = service.GetWeeble("frame");
            // ID 999 matches no stored part.
            frame.Recipe[0].ID = 999;

            // The whole update is refused, and exactly one Error message from "WeebleSvc" is
            // recorded.
            Assert.False(service.UpdateWeeble(frame));

            StatusMsg msg = Assert.Single(status.Messages);
            Assert.Equal(StateIndicator.Error, msg.state);
            Assert.Equal("WeebleSvc", msg.sender);
        }
    }
}
