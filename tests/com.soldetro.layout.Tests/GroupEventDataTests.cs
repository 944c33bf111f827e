/*
 * Checks that wrapping a group payload in an event gives the event's type to the group and to each
 * item inside it.
 */
using com.soldetro.util.events;
using Xunit;

// A group payload and the items it carries.
public class GroupEventDataTests
{
    [Fact]
    public void ItemsOfAGroupReportTheTypeOfTheEventCarryingIt()
    {
        TSPreferenceChangeEventData first = new TSPreferenceChangeEventData("a", null, null);
        TSPreferenceChangeEventData second = new TSPreferenceChangeEventData("b", null, null);
        Group group = new Group(java.util.Arrays.asList(new object[] { first, second }));

        // The event is built only for its side effect: constructing it with type 5 sets that type
        // on the group and on both items.
        new GroupEvent(5L, group);

        Assert.Equal(5L, group.getType());
        Assert.Equal(5L, first.getType());
        Assert.Equal(5L, second.getType());
    }

    private sealed class Group : TSGroupEventData
    {
        public Group(java.util.List items) : base(items)
        {
        }
    }

    private sealed class GroupEvent : TSEvent
    {
        public GroupEvent(long type, TSEventData data) : base(type, data)
        {
        }
    }
}
