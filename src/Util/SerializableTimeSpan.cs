/*
 * Wraps a TimeSpan so XmlSerializer can store it. Only Ticks is read-write and serialized, while
 * the XmlIgnore properties expose the usual TimeSpan parts read-only. Implicit conversions let the
 * wrapper stand in for TimeSpan in both directions.
 */
using System;
using System.Xml.Serialization;

namespace Lanvania.Common.Util
{
    public class SerializableTimeSpan
    {
        [XmlIgnore]
        public int Days
        {
            get { return _ts.Days; }
        }

        [XmlIgnore]
        public int Hours
        {
            get { return _ts.Hours; }
        }

        [XmlIgnore]
        public int Milliseconds
        {
            get { return _ts.Milliseconds; }
        }

        [XmlIgnore]
        public int Minutes
        {
            get { return _ts.Minutes; }
        }

        [XmlIgnore]
        public int Seconds
        {
            get { return _ts.Seconds; }
        }

        [XmlIgnore]
        public double TotalDays
        {
            get { return _ts.TotalDays; }
        }

        [XmlIgnore]
        public double TotalHours
        {
            get { return _ts.TotalHours; }
        }

        [XmlIgnore]
        public double TotalMilliseconds
        {
            get { return _ts.TotalMilliseconds; }
        }

        [XmlIgnore]
        public double TotalMinutes
        {
            get { return _ts.TotalMinutes; }
        }

        [XmlIgnore]
        public double TotalSeconds
        {
            get { return _ts.TotalSeconds; }
        }

        /// <summary>
        /// Setting Ticks rebuilds the whole value; for example, 36,000,000,000 ticks reads back as
        /// Hours 1 and TotalMinutes 60.
        /// </summary>
        public long Ticks { get { return _ts.Ticks; } set { _ts = new TimeSpan( value ); } }

        private TimeSpan _ts;

        public override string ToString()
        {
            return _ts.ToString();
        }

        public static implicit operator TimeSpan( SerializableTimeSpan sts )
        {
            // A null wrapper converts to a zero TimeSpan instead of throwing.
            return sts == null ? new TimeSpan() : sts._ts;
        }

        public static implicit operator SerializableTimeSpan( TimeSpan ts)
        {
            return new SerializableTimeSpan { _ts = ts };
        }
    }
}
