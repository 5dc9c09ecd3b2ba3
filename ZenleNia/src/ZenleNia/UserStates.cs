/*
 * Login state; NotLoggedIn is zero, so it is the default value.
 */
namespace ZenleNia
{
    public enum UserStates { NotLoggedIn, LoggedIn }
}
