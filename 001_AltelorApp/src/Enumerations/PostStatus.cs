/*
 * Open is 0, so an unset PostStatus reads as Open.
 */
namespace Altelor.App.Enumerations
{
    public enum PostStatus
    {
        Open, Posted
    }
}
