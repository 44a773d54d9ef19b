/*
 * Card model; SmartFreightCore only checks whether one is passed.
 */
namespace Altelor.Core.DataTransferObjects.General
{
    public class Card
    {
        public string Name { get; set; }
    }
}
