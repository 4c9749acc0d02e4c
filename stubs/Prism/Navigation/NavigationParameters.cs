// Stand-in for Prism (Prism.Navigation): the parameters passed with a navigation request.
using Prism.Common;

namespace Prism.Navigation
{
    public class NavigationParameters : ParametersBase
    {
    }
}
