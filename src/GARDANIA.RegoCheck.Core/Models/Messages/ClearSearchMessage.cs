/*
 * Message type with no fields or properties; its constructor takes a sender object.
 */
namespace GARDANIA.RegoCheck.Core.Models.Messages
{
    public class ClearSearchMessage
    {
        public ClearSearchMessage(object sender)
        {
        }
    }
}
