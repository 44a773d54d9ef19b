/*
 * Kinds of standard note with explicit values 0 to 6, covering comments, machine faults and
 * repairs, and cases.
 */
namespace Altelor.Core.Portable.Enumerations
{
    public enum StandardNoteType
    {
        Comment = 0,
        FaultDescription = 1,
        MachineFinancialArrangements = 2,
        RepairedDescription = 3,
        CaseNote = 4,
        CaseObjective = 5,
        CaseOutcome = 6
    }
}
