/*
 * Declares Tariff, a model class that carries no data and no behaviour.
 */
namespace BeltaFen.Core.Models
{
    public class Tariff
    {
    }
}
