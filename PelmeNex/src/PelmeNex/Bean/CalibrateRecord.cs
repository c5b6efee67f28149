/*
 * Holds one calibration snapshot as a flat row: a timestamp, twenty readings from the standard
 * meter, twenty from the battery under test, twenty coefficients and one current difference. Each
 * of the twenty positions has its own property rather than an array, so values are read and
 * written by name, C1 through C20. Only Time carries a Column attribute from the SQLite namespace,
 * which names its stored column "time"; the other properties carry no mapping attribute.
 */
using System;
using SQLite;

namespace PelmeNex.Bean {

    public class CalibrateRecord {
        /// <summary>
        /// Stored under the column name "time" rather than the property name.
        /// </summary>
        [Column("time")]
        public DateTime Time { get; set; }

        #region 标准表的值 
        /// <summary>
        /// StandardC1 to StandardC20 hold the standard meter's reading for positions 1 to 20.
        /// Nothing in this class links them to the matching TestCn or CoefficientCn.
        /// </summary>
        public int StandardC1 { get; set; }
        public int StandardC2 { get; set; }
        public int StandardC3 { get; set; }
        public int StandardC4 { get; set; }
        public int StandardC5 { get; set; }
        public int StandardC6 { get; set; }
        public int StandardC7 { get; set; }
        public int StandardC8 { get; set; }
        public int StandardC9 { get; set; }
        public int StandardC10 { get; set; }
        public int StandardC11 { get; set; }
        public int StandardC12 { get; set; }
        public int StandardC13 { get; set; }
        public int StandardC14 { get; set; }
        public int StandardC15 { get; set; }
        public int StandardC16 { get; set; }
        public int StandardC17 { get; set; }
        public int StandardC18 { get; set; }
        public int StandardC19 { get; set; }
        public int StandardC20 { get; set; }

        #endregion

        #region 测试电池的值
        /// <summary>
        /// TestC1 to TestC20 hold the tested battery's readings for the same twenty positions.
        /// </summary>
        public int TestC1 { get; set; }
        public int TestC2 { get; set; }
        public int TestC3 { get; set; }
        public int TestC4 { get; set; }
        public int TestC5 { get; set; }
        public int TestC6 { get; set; }
        public int TestC7 { get; set; }
        public int TestC8 { get; set; }
        public int TestC9 { get; set; }
        public int TestC10 { get; set; }
        public int TestC11 { get; set; }
        public int TestC12 { get; set; }
        public int TestC13 { get; set; }
        public int TestC14 { get; set; }
        public int TestC15 { get; set; }
        public int TestC16 { get; set; }
        public int TestC17 { get; set; }
        public int TestC18 { get; set; }
        public int TestC19 { get; set; }
        public int TestC20 { get; set; }
        #endregion

        #region 系数的值
        /// <summary>
        /// CoefficientC1 to CoefficientC20 are plain integers that are set from outside. The class
        /// does not compute them from the standard and test values.
        /// </summary>
        public int CoefficientC1 { get; set; }
        public int CoefficientC2 { get; set; }
        public int CoefficientC3 { get; set; }
        public int CoefficientC4 { get; set; }
        public int CoefficientC5 { get; set; }
        public int CoefficientC6 { get; set; }
        public int CoefficientC7 { get; set; }
        public int CoefficientC8 { get; set; }
        public int CoefficientC9 { get; set; }
        public int CoefficientC10 { get; set; }
        public int CoefficientC11 { get; set; }
        public int CoefficientC12 { get; set; }
        public int CoefficientC13 { get; set; }
        public int CoefficientC14 { get; set; }
        public int CoefficientC15 { get; set; }
        public int CoefficientC16 { get; set; }
        public int CoefficientC17 { get; set; }
        public int CoefficientC18 { get; set; }
        public int CoefficientC19 { get; set; }
        public int CoefficientC20 { get; set; }

        /// <summary>
        /// A single value rather than one per position, even though it sits in the coefficient
        /// region.
        /// </summary>
        public int CurrentDiff { get; set; }
        #endregion

    }
}
