/*
 * Three enums that give a container its choices for duplicate registrations, failed named
 * resolutions and unregistered types.
 */
namespace TinyIoC
{
    public enum DuplicateImplementationActions
    {
        RegisterSingle,
        RegisterMultiple,
        Fail
    }

    public enum NamedResolutionFailureActions
    {
        AttemptUnnamedResolution,
        Fail
    }

    public enum UnregisteredResolutionActions
    {
        AttemptResolve,
        Fail,
        GenericsOnly
    }
}
