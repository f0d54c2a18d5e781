/*
 * Names the three deployment environments the app distinguishes.
 */
namespace GARDANIA.RegoCheck.Core.Models
{
    public enum AppEnvironment
    {
        Development, Test, Production
    }
}
