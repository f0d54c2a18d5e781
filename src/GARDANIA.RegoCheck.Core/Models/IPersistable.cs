/*
 * Contract that repository entities must meet: integer Id and update timestamp.
 */
using System;

namespace GARDANIA.RegoCheck.Core.Models
{
    public interface IPersistable
    {
        int Id { get; set; }
        DateTime UpdateDate { get; set; }
    }
}
