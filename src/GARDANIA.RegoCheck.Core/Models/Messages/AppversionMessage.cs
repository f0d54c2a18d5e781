/*
 * Carries no data: the type has only an empty constructor.
 */
namespace GARDANIA.RegoCheck.Core.Models.Messages
{
    public class AppversionMessage
    {
        public AppversionMessage()
        {

        }
    }
}
