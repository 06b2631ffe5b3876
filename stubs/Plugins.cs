// Stand-in for the AppMetrica and ShanYan plugins, which Ads.cs only names: a namespace needs a
// type to exist, so each holds one empty class.
namespace AppMetrica.Plugin
{
    static class Placeholder { }
}

namespace ShanYan.Plugin
{
    static class Placeholder { }
}
