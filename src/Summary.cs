/*
 * Pairs a category name with a time span in two public fields.
 */
using System;

namespace BeltaRa.MyTracker
{
    public class Summary
    {
        public string CategoryName;
        public TimeSpan TimeRequired;
    }
}
