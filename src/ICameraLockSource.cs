/*
 * Lets any object ask for the camera lock, and it is polled on every check.
 */
namespace Common
{
    public interface ICameraLockSource
    {
        bool RequireCameraLock();
    }
}
