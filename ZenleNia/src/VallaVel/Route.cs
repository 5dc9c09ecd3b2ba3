/*
 * Holds a static registry of intent factories keyed by name, which screens call through
 * CreateRoute to navigate without naming activity classes; names must be registered first.
 */
using Android.Content;
using System;
using System.Collections.Generic;

namespace VallaVel
{
    public static class Route
    {
        static Dictionary<string, Func<Context, Intent>> routes = new Dictionary<string, Func<Context, Intent>>();

        public static void AddRoute(string name, System.Func<Android.Content.Context, Android.Content.Intent> routeCreator)
        {
            // Dictionary.Add throws ArgumentException for a name already present; UpdateRoute
            // replaces or inserts instead.
            routes.Add(name, routeCreator);
        }

        public static void UpdateRoute(string name, System.Func<Android.Content.Context, Android.Content.Intent> routeCreator)
        {
            routes[name] = routeCreator;
        }

        public static Intent CreateRoute(Context context, string name)
        {
            // The indexer throws KeyNotFoundException for an unregistered name; null comes back
            // only when a null creator was registered.
            var createRoute = routes[name];

            if (createRoute == null)
                return null;

            return createRoute(context);
        }
    }
}
