/*
 * Tests Module1's conversions between 56-word records of unsigned 16-bit values and DataTable
 * rows, and its filling of a CZaldaVikConfigStep from a settings row. Arrays are pinned and passed
 * by pointer, which is why the class is unsafe. ColumnNames also gives the other test files the
 * column order that tbl_EOR_Data uses.
 */
using System;
using System.Data;
using Xunit;

namespace Tests
{
    public unsafe class Module1Tests
    {
        // The 56 result column names, in GetEORTableParam's order.
        internal static string[] ColumnNames()
        {
            DataTable tblEOR = new DataTable();
            Module1.GetEORTableParam(tblEOR);
            string[] arrNames = new string[tblEOR.Columns.Count];
            for (int i = 0; i < arrNames.Length; i++)
            {
                arrNames[i] = tblEOR.Columns[i].ColumnName;
            }
            return arrNames;
        }

        [Fact]
        public void RecordBecomesRowWithWordsInOrder()
        {
            DataTable tblEOR = new DataTable();
            Module1.GetEORTableParam(tblEOR);
            Assert.Equal(56, tblEOR.Columns.Count);
            ushort[] arrRecord = new ushort[56];
            for (int i = 0; i < 56; i++)
            {
                arrRecord[i] = (ushort)(1000 + i);
            }
            // The last word is 65535, to check that the top of the unsigned range is read as 65535
            // and not as a negative number.
            arrRecord[55] = 65535;
            DataRow row = tblEOR.NewRow();
            // fixed pins the array so the pointer stays valid while GetEORRowData reads the 56
            // words.
            fixed (ushort* pRecord = arrRecord)
            {
                Module1.GetEORRowData(row, pRecord);
            }
            for (int i = 0; i < 56; i++)
            {
                // Row column i holds word i as a float, for example 1000 in column 0 and 65535 in
                // column 55.
                Assert.Equal((float)arrRecord[i], (float)row[i]);
            }
        }

        [Fact]
        public void FieldValuesFillFiftySixSlotsAndWrapMinusOne()
        {
            DataTable tblSettings = new DataTable();
            string[] arrNames = ColumnNames();
            foreach (string strName in arrNames)
            {
                tblSettings.Columns.Add(strName, typeof(string));
            }
            object[] arrValues = new object[56];
            for (int i = 0; i < 56; i++)
            {
                arrValues[i] = (i * 3).ToString();
            }
            // "-1" in slot 14 is stored as 65535, the 16-bit wrap of -1. Every other slot i gets 3
            // * i, so slot 55 gets 165.
            arrValues[14] = "-1";
            tblSettings.Rows.Add(arrValues);
            ushort[] arrSlots = new ushort[57];
            // Slot 56 is a guard set to 7. It still holds 7 afterwards only if GetEORFieldValues
            // writes no more than 56 slots.
            arrSlots[56] = 7;
            fixed (ushort* pSlots = arrSlots)
            {
                Module1.GetEORFieldValues(pSlots, tblSettings);
            }
            for (int i = 0; i < 56; i++)
            {
                Assert.Equal(i == 14 ? 65535 : i * 3, arrSlots[i]);
            }
            Assert.Equal(7, arrSlots[56]);
        }

        [Fact]
        public void ReverseStepStoresEachColumn()
        {
            DataTable tblStep = new DataTable();
            tblStep.Columns.Add("fld_Target_Value", typeof(double));
            tblStep.Columns.Add("fld_Angle_Hi_Limit", typeof(int));
            tblStep.Columns.Add("fld_Angle_Lo_Limit", typeof(int));
            tblStep.Columns.Add("fld_Torque_Threshold", typeof(double));
            tblStep.Columns.Add("fld_Torque_Hi_Limit", typeof(double));
            tblStep.Columns.Add("fld_Torque_Lo_Limit", typeof(double));
            tblStep.Columns.Add("fld_Torque_Shiftdown", typeof(double));
            tblStep.Columns.Add("fld_Step_Timeout", typeof(int));
            tblStep.Columns.Add("fld_Acceleration", typeof(double));
            tblStep.Columns.Add("fld_Free_Speed", typeof(int));
            tblStep.Columns.Add("fld_Shiftdown_Speed", typeof(int));
            tblStep.Columns.Add("fld_Mask", typeof(int));
            // A timeout of 70000 does not fit in 16 bits, and a mask of -1 is negative, so this
            // row shows how each value is narrowed.
            tblStep.Rows.Add(12.5, 720, 10, 1.5, 30.25, 20.75, 5.5, 70000, 2.5, 1500, 300, -1);
            // Both shut-off fields start at 9, so the 0 and 1 read afterwards must have been
            // written by GetReverseStepData.
            CZaldaVikConfigStep step = new CZaldaVikConfigStep { ShutOffType = 9, ShutOffMode = 9 };
            Module1.GetReverseStepData(3, &step, tblStep);
            Assert.Equal(0, step.ShutOffType);
            Assert.Equal(1, step.ShutOffMode);
            Assert.Equal(12.5f, step.Target);
            Assert.Equal(720, step.AngleHiLimit);
            Assert.Equal(10, step.AngleLoLimit);
            Assert.Equal(1.5f, step.TorqueThreshold);
            Assert.Equal(30.25f, step.TorqueHiLimit);
            Assert.Equal(20.75f, step.TorqueLoLimit);
            Assert.Equal(5.5f, step.TorqueShiftdown);
            // 70000 is kept modulo 65536: 70000 - 65536 = 4464.
            Assert.Equal(4464, step.StepTimeout);
            Assert.Equal(2.5f, step.Acceleration);
            Assert.Equal(1500, step.FreeSpeed);
            Assert.Equal(300, step.ShiftdownSpeed);
            // The -1 mask likewise wraps to 65535.
            Assert.Equal(65535, step.Mask);
        }
    }
}
