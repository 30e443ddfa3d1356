/*
 * Maps rows of the StudyV1_0 dataset to account objects and back, on top of the base mapping
 * manager. On read, the type-name column of an action or frequency row picks the concrete class to
 * build. On write, that column is set to the object's class name if it is still null.
 * PullDataForScenarioRow pulls a scenario row, then pulls the cached frequency table.
 */
using System;
using BrariRen.Data;
using System.Data;

namespace MoneyProfesor
{
    public class MappingManagerStudy : MappingManagerBase
    {
        public MappingManagerStudy() : base() { }

        public Scenario PullDataForScenarioRow(StudyV1_0.ScenarioRow row)
        {
            Object retVal = this.PullData(row, null);

            //Pull Cached Data
            DataTable cachedTable = GetCachedTableForType(typeof(BrariRen.AccountCore.Frequency));
            this.PullData(cachedTable);

            // The "as" cast gives null instead of throwing if the pulled object is not a Scenario.
            return retVal as Scenario; 
        }

        protected override Type GetTypeForRow(DataRow row)
        {
            // The base result is kept when the row is neither an action nor a frequency row, or
            // when its stored name matches none of the listed classes.
            Type retVal = base.GetTypeForRow(row);

            StudyV1_0.ActionRow actnRow = row as StudyV1_0.ActionRow;
            StudyV1_0.FrequencyRow freqRow = row as StudyV1_0.FrequencyRow;

            if (actnRow != null)
            { 
                //Actions
                if (actnRow.ActionType == typeof(BrariRen.AccountUtil.Actions.Actn_Payment).Name)
                    retVal = typeof(BrariRen.AccountUtil.Actions.Actn_Payment);

                if (actnRow.ActionType == typeof(BrariRen.AccountUtil.Actions.Actn_InterestCalc).Name)
                    retVal = typeof(BrariRen.AccountUtil.Actions.Actn_InterestCalc);

                if (actnRow.ActionType == typeof(BrariRen.AccountUtil.Actions.Actn_InterestRateChange).Name)
                    retVal = typeof(BrariRen.AccountUtil.Actions.Actn_InterestRateChange);
            }
            else if (freqRow != null)
            { 
                //Frequencies 
                if (freqRow.FrequencyType == typeof(BrariRen.AccountUtil.Frequencies.Freq_EveryInterval).Name)
                    retVal = typeof(BrariRen.AccountUtil.Frequencies.Freq_EveryInterval);

                if (freqRow.FrequencyType == typeof(BrariRen.AccountUtil.Frequencies.Freq_SingleDate).Name)
                    retVal = typeof(BrariRen.AccountUtil.Frequencies.Freq_SingleDate);

                if (freqRow.FrequencyType == typeof(BrariRen.AccountUtil.Frequencies.Freq_WorkingDays).Name)
                    retVal = typeof(BrariRen.AccountUtil.Frequencies.Freq_WorkingDays);
            }

            return retVal;
        }

        public override DataRow GetRowForObject(object dataObject)
        {
            DataRow row = base.GetRowForObject(dataObject);

            // A null row from the base class is returned unchanged.
            if (row != null)
            {
                StudyV1_0.ActionRow actnRow = row as StudyV1_0.ActionRow;
                StudyV1_0.FrequencyRow freqRow = row as StudyV1_0.FrequencyRow;

                //There are several classes that all inherit from the base class...
                //this is necessary to derive the class type from the database
                //so that new classes are created in the same class as was originally saved.
                if (actnRow != null && actnRow.IsActionTypeNull())
                {
                    // The column is written only while it is null, so a saved name is never
                    // overwritten. It uses the same short class name that GetTypeForRow compares
                    // against.
                    actnRow.ActionType = dataObject.GetType().Name;
                }
                else if (freqRow != null && freqRow.IsFrequencyTypeNull())
                {
                    freqRow.FrequencyType = dataObject.GetType().Name;
                }
            }
            return row;
        }
    }
}
