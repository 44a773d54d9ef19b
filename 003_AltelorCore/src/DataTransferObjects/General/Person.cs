/*
 * Contact person; SmartFreightCore reads Mobile and requires a Person before adding recemail.
 */
namespace Altelor.Core.DataTransferObjects.General
{
    public class Person
    {
        public string Name { get; set; }
        public string Mobile { get; set; }
    }
}
