/*
 * Result wrapper: Body holds the response text on success, ErrorMessage on failure.
 */
namespace GARDANIA.RegoCheck.Core.Models
{
    public class ServiceResponse
    {
        public bool IsSuccess { get; set; }
        public string Body { get; set; }
        public string ErrorMessage { get; set; }
    }
}
