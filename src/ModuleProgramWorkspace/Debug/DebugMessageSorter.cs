/*
 * Orders debug message view models for a sorted list view: first by section rank, then by the two
 * group names through StringSorter, then by position.
 */
using System;
using System.Collections;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// Defines the order in which <see cref="DebugMessageViewModel"/>s must be sorted
    /// </summary>
    public class DebugMessageSorter : IComparer
    {
        #region Fields

        private readonly StringSorter _stringSorter;

        #endregion

        #region Constructors

        public DebugMessageSorter()
        {
            _stringSorter = new StringSorter();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Both arguments must be DebugMessageViewModel instances; anything else, null included,
        /// throws InvalidOperationException.
        /// </summary>
        public int Compare(object x, object y)
        {
            if (!(x is DebugMessageViewModel) ||
                !(y is DebugMessageViewModel))
            {
                throw new InvalidOperationException();
            }

            var vmX = x as DebugMessageViewModel;
            var vmY = y as DebugMessageViewModel;

            // Section rank sorts descending, so a message with rank 3 comes before one with rank
            // 1.
            if (vmX.SectionRank < vmY.SectionRank)
            {
                return 1;
            }
            if (vmX.SectionRank > vmY.SectionRank)
            {
                return -1;
            }

            // Group names only matter when ranks are equal, and the second name only breaks ties
            // in the first.
            var comparisonResult = _stringSorter.Compare(vmX.FirstGroupName, vmY.FirstGroupName);
            if (comparisonResult == 0)
            {
                var subInnerComparison = _stringSorter.Compare(vmX.SecondGroupName, vmY.SecondGroupName);
                if (subInnerComparison == 0)
                {
                    // Position sorts ascending, so within one group position 0 comes before
                    // position 1, and equal positions compare as equal.
                    if (vmX.Position < vmY.Position)
                    {
                        return -1;
                    }
                    else if (vmX.Position > vmY.Position)
                    {
                        return 1;
                    }

                    return 0;
                }

                return subInnerComparison;
            }

            return comparisonResult;
        }

        #endregion
    }
}
