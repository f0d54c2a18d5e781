/*
 * Version-check state returned by IAppService.UpdateApplicationVersionStatus.
 */
namespace GARDANIA.RegoCheck.Core.Models
{
    public enum VersionStatus
    {
        Unknown, Ok, RequiresUpdate
    }
}
