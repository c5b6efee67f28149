/*
 * Holds one process-wide set of voltage and temperature thresholds, each kept as a warning level
 * and a protection level, plus a charge state and two long values. Every threshold starts at the
 * INVALID sentinel. The four ...Valid methods report whether a whole group is filled in: seven
 * temperature fields and four voltage fields, with warning and protection levels checked
 * separately. Callers reach the single instance through GetInstance and set its properties. A
 * group counts as usable only once every field in it differs from INVALID.
 */
using System;


namespace MelveRex.Bean
{
    public class WarnCriticalValue
    {
        /// <summary>
        /// Int32.MinValue marks "not set". A real threshold equal to this value cannot be told
        /// apart from an unset one.
        /// </summary>
        public static readonly int INVALID = Int32.MinValue;

        /// <summary>
        /// Created when the class is first used. With the private constructor this is the only
        /// instance, so every caller reads and writes the same thresholds.
        /// </summary>
        private static WarnCriticalValue Instance = new WarnCriticalValue();

        /// <summary>
        /// Every threshold field starts at INVALID, so each ...Valid check fails until all fields
        /// of its group are assigned.
        /// </summary>
        int covWarn = INVALID;
        int covProtect = INVALID;
        int cuvWarn = INVALID;
        int cuvProtect = INVALID;
        int povWarn = INVALID;
        int povProtect = INVALID;
        int puvWarn = INVALID;
        int puvProtect = INVALID;
        int chtWarn = INVALID;
        int chtProtect = INVALID;
        int cltWarn = INVALID;
        int cltProtect = INVALID;
        int dhtWarn = INVALID;
        int dhtProtect = INVALID;
        int dltWarn = INVALID;
        int dltProtect = INVALID;
        int ahtWarn = INVALID;
        int ahtProtect = INVALID;
        int altWarn = INVALID;
        int altProtect = INVALID;
        int mhtWarn = INVALID;
        int mhtProtect = INVALID;
        /// <summary>
        /// Starts at INVALID like the thresholds, but no validity check looks at it.
        /// </summary>
        int chargeState = INVALID;

        /// <summary>
        /// Private, so no outside code can create a second set of values. GetInstance is the only
        /// way in.
        /// </summary>
        private WarnCriticalValue()
        {

        }

        /// <summary>
        /// Always returns the same object, so a change made through it is seen by every other
        /// caller.
        /// </summary>
        public static WarnCriticalValue GetInstance()
        {
            return Instance;
        }

        /// <summary>
        /// The setters take any int with no range check. Writing INVALID back makes the group
        /// containing that field report invalid again.
        /// </summary>
        public int CovWarn
        {
            get
            {
                return covWarn;
            }
            set
            {
                this.covWarn = value;
            }
        }

        public int CovProtect
        {
            get
            {
                return covProtect;
            }
            set
            {
                this.covProtect = value;
            }
        }

        public int CuvWarn
        {
            get
            {
                return cuvWarn;
            }
            set
            {
                this.cuvWarn = value;
            }
        }

        public int CuvProtect
        {
            get
            {
                return cuvProtect;
            }
            set
            {
                this.cuvProtect = value;
            }
        }

        public int PovWarn
        {
            get
            {
                return povWarn;
            }
            set
            {
                this.povWarn = value;
            }
        }

        public int PovProtect
        {
            get
            {
                return povProtect;
            }
            set
            {
                this.povProtect = value;
            }
        }

        public int PuvWarn
        {
            get
            {
                return puvWarn;
            }
            set
            {
                this.puvWarn = value;
            }
        }

        public int PuvProtect
        {
            get
            {
                return puvProtect;
            }
            set
            {
                this.puvProtect = value;
            }
        }

        public int ChtWarn
        {
            get
            {
                return chtWarn;
            }
            set
            {
                this.chtWarn = value;
            }
        }

        public int ChtProtect
        {
            get
            {
                return chtProtect;
            }
            set
            {
                this.chtProtect = value;
            }
        }


        public int CltWarn
        {
            get
            {
                return cltWarn;
            }
            set
            {
                this.cltWarn = value;
            }
        }


        public int CltProtect
        {
            get
            {
                return cltProtect;
            }
            set
            {
                this.cltProtect = value;
            }
        }


        public int DhtWarn
        {
            get
            {
                return dhtWarn;
            }
            set
            {
                this.dhtWarn = value;
            }
        }


        public int DhtProtect
        {
            get
            {
                return dhtProtect;
            }
            set
            {
                this.dhtProtect = value;
            }
        }

        public int DltWarn
        {
            get
            {
                return dltWarn;
            }
            set
            {
                this.dltWarn = value;
            }
        }

        public int DltProtect
        {
            get
            {
                return dltProtect;
            }
            set
            {
                this.dltProtect = value;
            }
        }


        public int AhtWarn
        {
            get
            {
                return ahtWarn;
            }
            set
            {
                this.ahtWarn = value;
            }
        }


        public int AhtProtect
        {
            get
            {
                return ahtProtect;
            }
            set
            {
                this.ahtProtect = value;
            }
        }


        public int AltWarn
        {
            get
            {
                return altWarn;
            }
            set
            {
                this.altWarn = value;
            }
        }


        public int AltProtect
        {
            get
            {
                return altProtect;
            }
            set
            {
                this.altProtect = value;
            }
        }


        public int MhtWarn
        {
            get
            {
                return mhtWarn;
            }
            set
            {
                this.mhtWarn = value;
            }
        }

        public int MhtProtect
        {
            get
            {
                return mhtProtect;
            }
            set
            {
                this.mhtProtect = value;
            }
        }

        public int ChargeState
        {
            get
            {
                return chargeState;
            }
            set
            {
                this.chargeState = value;
            }
        }
        /// <summary>
        /// Unlike the thresholds, these start at 0 rather than INVALID. No validity check and not
        /// ToString covers them.
        /// </summary>
        long warnValue;
        long faultValue;

        /// <summary>
        /// A plain store: the setter keeps whatever long it is given.
        /// </summary>
        public long WarnValue
        {
            get
            {
                return warnValue;
            }
            set
            {
                warnValue = value;
            }
        }

        public long FaultValue
        {
            get
            {
                return faultValue;
            }
            set
            {
                faultValue = value;
            }
        }
        /// <summary>
        /// Checks all seven temperature warning fields. For example, if every one is set except
        /// mhtWarn, this returns false.
        /// </summary>
        public bool TWarnValid()
        {
            return chtWarn != INVALID && cltWarn != INVALID && ahtWarn != INVALID && altWarn != INVALID && dhtWarn != INVALID && dltWarn != INVALID && mhtWarn != INVALID;
        }

        /// <summary>
        /// Covers the four voltage warning fields: cov, cuv, pov and puv.
        /// </summary>
        public bool VolWarnValid()
        {
            return covWarn != INVALID && cuvWarn != INVALID && povWarn != INVALID && puvWarn != INVALID;
        }

        /// <summary>
        /// Checks the same seven temperature fields as TWarnValid, using their protection values.
        /// </summary>
        public bool TProtectValid()
        {
            return chtProtect != INVALID && cltProtect != INVALID && dhtProtect != INVALID && dltProtect != INVALID && ahtProtect != INVALID && altProtect != INVALID && mhtProtect != INVALID;
        }

        /// <summary>
        /// Checks the same four voltage fields as VolWarnValid, using their protection values.
        /// </summary>
        public bool VolProtectValid()
        {
            return covProtect != INVALID && cuvProtect != INVALID && povProtect != INVALID && puvProtect != INVALID;
        }

        /// <summary>
        /// Lists every threshold and ChargeState in declaration order. Unset ones print as
        /// -2147483648.
        /// </summary>
        public override string ToString()
        {
            return "CovWarn: " + CovWarn + " ,CovProtect: " + CovProtect + " ,CuvWarn: " + CuvWarn + " ,CuvProtect: " + CuvProtect + " ,PovWarn: " + PovWarn + " ,PovProtect: " + PovProtect + " ,PuvWarn: " + PuvWarn + " ,PuvProtect: " + PuvProtect + " ,ChtWarn: " + ChtWarn + " ,ChtProtect: " + ChtProtect + " ,CltWarn: " + CltWarn + " ,CltProtect: " + CltProtect + " ,DhtWarn: " + DhtWarn + " ,DhtProtect: " + DhtProtect + " ,DltWarn: " + DltWarn + " ,DltProtect: " + DltProtect + " ,AhtWarn: " + AhtWarn + " ,AhtProtect: " + AhtProtect + " ,AltWarn: " + AltWarn + " ,AltProtect: " + AltProtect
                + " ,MhtWarn: " + MhtWarn + " ,MhtProtect: " + MhtProtect + " ,ChargeState: " + ChargeState;
        }
    }
}
