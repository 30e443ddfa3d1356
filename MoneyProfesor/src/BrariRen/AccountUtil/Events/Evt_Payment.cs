/*
 * Adds the creating action's GrossAmount to the day's ending balance at the start of the day and
 * records it as the effect on balance. The amount is read when the event is applied, so changing
 * the action changes later passes.
 */
using BrariRen.AccountCore;

namespace BrariRen.AccountUtil.Events
{
    /// <summary>
    /// Summary description for Evt_Payment.
    /// </summary>
    public class Evt_Payment : AccountCore.Event
    {
        public Evt_Payment()
        {
            OrderInDay = EVT_ORDER.START_OF_DAY;
        }

        public override void Apply(SummaryItem todaysSummary)
        {
            todaysSummary.EndingBalance += this.CreatingAction.GrossAmount;
            EffectOnBalance = this.CreatingAction.GrossAmount;
        }

        public override string ToString()
        {
            string strtxt = this.CreatingAction.Name;
            return strtxt;
        }
        public override double Value() { return CreatingAction.GrossAmount; }
    }
}
