/*
 * Drives the checklist module through a Processor with no parameters, which each test's
 * constructor starts afresh. Tests set TOGGLE and FB inputs by name and read STATE outputs back as
 * ushorts.
 */
using Example;
using Xunit;

namespace Tests
{
    public class ChecklistTests
    {
        private readonly Processor checklist = new Processor("checklist", new string[0]);

        public ChecklistTests()
        {
            checklist.Start();
        }

        [Fact]
        public void TogglePushFlipsItsStateAndReleaseDoesNothing()
        {
            checklist.Set("TOGGLE[5]", "1");
            Assert.Equal((ushort)1, checklist.Get("STATE[5]"));
            checklist.Set("TOGGLE[5]", "0");
            Assert.Equal((ushort)1, checklist.Get("STATE[5]"));
            checklist.Set("TOGGLE[5]", "1");
            Assert.Equal((ushort)0, checklist.Get("STATE[5]"));
        }

        [Fact]
        public void FeedbackSetsItsStateEitherWayAndOverridesTheToggle()
        {
            checklist.Set("TOGGLE[32]", "1");
            checklist.Set("FB[32]", "1");
            Assert.Equal((ushort)1, checklist.Get("STATE[32]"));
            // Feedback given after a toggle push sets 1 and then 0, whatever the toggled state
            // was, so the last input to arrive decides.
            checklist.Set("FB[32]", "0");
            Assert.Equal((ushort)0, checklist.Get("STATE[32]"));
        }

        [Fact]
        public void AnItemsInputsLeaveTheOtherItemsAlone()
        {
            checklist.Set("TOGGLE[1]", "1");
            checklist.Set("FB[2]", "1");
            for (int i = 1; i <= 32; i++)
            {
                // Items 1 and 2 expect 1, one by its toggle and one by feedback; items 3 to 32
                // expect 0.
                Assert.Equal((ushort)(i <= 2 ? 1 : 0), checklist.Get("STATE[" + i + "]"));
            }
        }
    }
}
