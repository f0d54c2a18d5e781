/*
 * Pairs a string Id with an untyped Data payload.
 */
namespace GARDANIA.RegoCheck.Core.Models
{
    public class CommandData
	{
		public string Id { get; set; }
		public object Data { get; set; }
	}
}
