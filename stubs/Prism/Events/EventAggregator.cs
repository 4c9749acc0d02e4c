// Stand-in for Prism (Prism.Events): the event aggregator contract, which view models hold.
namespace Prism.Events
{
    public interface IEventAggregator
    {
    }
}
