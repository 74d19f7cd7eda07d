/*
 * Prepares tightening-result data to move between SQL Server and a controller structure.
 * GetEORBulkCopyColumnMap registers 56 same-name column mappings on a SqlBulkCopy that the caller
 * supplies. GetEORFieldValues reads the same 56 names, in the same order, from the first row of a
 * settings table into a ushort buffer. As a result, slot n of the buffer and the nth mapping refer
 * to one field. GetReverseStepData copies a different set of values from the first row of its own
 * table into a config step reached through a pointer. None of the methods keeps state; the caller
 * owns the bulk-copy object, the tables and the memory behind the pointers.
 */
using System;
using System.Data;
using System.Data.SqlClient;

partial class Module1
{
    /// <summary>
    /// Maps each result column to a destination column of the same name. Once ColumnMappings holds
    /// any entry, SqlBulkCopy copies only the mapped columns, so a column left out here is not
    /// written. The source must contain every name listed, spelled exactly as below, or
    /// WriteToServer throws InvalidOperationException because the mapping matches no column.
    /// </summary>
    internal static void GetEORBulkCopyColumnMap(SqlBulkCopy bulkCopy)
    {
        // The mapping order follows the slot order of GetEORFieldValues: fld_Job_ID here is slot 0
        // there, and fld_Total_Angle at the end is slot 55.
        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Job_ID", "fld_Job_ID"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Cycle_No", "fld_Cycle_No"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Powerhead_Cycle_No", "fld_Powerhead_Cycle_No"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Spindle_No", "fld_Spindle_No"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Config_No", "fld_Config_No"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Step_No", "fld_Step_No"));

        // fld_Date and fld_Time are mapped as two separate columns with no conversion here, so
        // their source values must be types SqlBulkCopy can convert into the destination column
        // types.
        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Date", "fld_Date"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Time", "fld_Time"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Cycle_Res", "fld_Cycle_Res"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Peak_Torque", "fld_Peak_Torque"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Torque_Res", "fld_Torque_Res"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Peak_Angle", "fld_Peak_Angle"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Angle_Res", "fld_Angle_Res"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Peak_Curr", "fld_Peak_Curr"));

        // This name is spelled fdl_Cycle_Time, and both the source and destination columns must
        // carry that exact spelling; GetEORFieldValues reads slot 14 under the same name.
        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fdl_Cycle_Time", "fdl_Cycle_Time"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Strategy_Type", "fld_Strategy_Type"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Torque_Hi_Limit", "fld_Torque_Hi_Limit"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Torque_Lo_Limit", "fld_Torque_Lo_Limit"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Angle_Hi_Limit", "fld_Angle_Hi_Limit"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Angle_Lo_Limit", "fld_Angle_Lo_Limit"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Control_Point", "fld_Control_Point"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Downshift_Speed", "fld_Downshift_Speed"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Free_Speed", "fld_Free_Speed"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_TR", "fld_TR"));

        // The name is spelled fld_Dual_Slop_A_Hi, unlike the fld_Dual_Slope_ names after it; it
        // must match both tables exactly and is slot 24 in GetEORFieldValues.
        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Dual_Slop_A_Hi", "fld_Dual_Slop_A_Hi"));

        bulkCopy.ColumnMappings.Add(new SqlBulkCopyColumnMapping("fld_Dual_Slope_A_Lo", "fld_Dual_Slope_A_Lo"));

        // From here on, each mapping comes from GetColumnMap, which is passed the same name twice,
        // and goes into the same collection, so the slot order continues unchanged.
        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Dual_Slope_B_Hi", "fld_Dual_Slope_B_Hi"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Dual_Slope_B_Lo", "fld_Dual_Slope_B_Lo"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Gradient_Hi", "fld_Gradient_Hi"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Gradient_Lo", "fld_Gradient_Lo"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Final_Slope", "fld_Final_Slope"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Torque_At_Seat", "fld_Torque_At_Seat"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Angle_At_Seat", "fld_Angle_At_Seat"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Min_Drag_Torque", "fld_Min_Drag_Torque"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Peak_Slope", "fld_Peak_Slope"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Prev_Torque_Slope", "fld_Prev_Torque_Slope"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Peak_CutIn_Torque", "fld_Peak_CutIn_Torque"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Peak_Prev_Torque", "fld_Peak_Prev_Torque"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Avg_Prev_Torque", "fld_Avg_Prev_Torque"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Peak_Drag_Torque", "fld_Peak_Drag_Torque"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Avg_Drag_Torque", "fld_Avg_Drag_Torque"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Bar_Code", "fld_Bar_Code"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Total_Gang_Count", "fld_Total_Gang_Count"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Curr_Gang_Count", "fld_Curr_Gang_Count"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Torque_Units", "fld_Torque_Units"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Tool_Sl_No", "fld_Tool_Sl_No"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_ShutDown_Code", "fld_ShutDown_Code"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_CP_Res", "fld_CP_Res"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Gradient_Res", "fld_Gradient_Res"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Dual_Slope_A_Res", "fld_Dual_Slope_A_Res"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Dual_Slope_B_Res", "fld_Dual_Slope_B_Res"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Unusual_Fault", "fld_Unusual_Fault"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Motor_Torque", "fld_Motor_Torque"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Freespeed_Test", "fld_Freespeed_Test"));

        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Max_Tool_Speed", "fld_Max_Tool_Speed"));

        // This is the 56th and last mapping, matching slot 55, the last slot GetEORFieldValues
        // writes.
        bulkCopy.ColumnMappings.Add(GetColumnMap("fld_Total_Angle", "fld_Total_Angle"));
    }
    /// <summary>
    /// Fills arrDataPosition[0] through [55] with the numbers stored under the result column names
    /// in the first row of tableSettings, so callers can look up a field by slot. The pointer
    /// carries no length, so the caller must supply at least 56 writable ushort slots. An empty
    /// table makes Rows[0] throw, and a missing column throws ArgumentException. A DBNull cell
    /// throws InvalidCastException, and any slots before the failing one are already written.
    /// </summary>
    internal unsafe static void GetEORFieldValues(ushort* arrDataPosition, DataTable tableSettings)
    {
        // Each value goes through Convert.ToInt16 before the ushort cast. For example, the string
        // "12" parses to 12, a value above 32767 throws OverflowException, and -1 wraps to 65535
        // under the default unchecked cast.
        arrDataPosition[0] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Job_ID"]);
        arrDataPosition[1] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Cycle_No"]);
        arrDataPosition[2] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Powerhead_Cycle_No"]);
        arrDataPosition[3] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Spindle_No"]);
        arrDataPosition[4] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Config_No"]);
        arrDataPosition[5] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Step_No"]);
        // The fld_Date and fld_Time cells must hold whole numbers in the Int16 range like every
        // other slot; a DateTime value in the cell makes Convert.ToInt16 throw
        // InvalidCastException.
        arrDataPosition[6] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Date"]);
        arrDataPosition[7] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Time"]);
        arrDataPosition[8] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Cycle_Res"]);
        arrDataPosition[9] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Peak_Torque"]);
        arrDataPosition[10] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Torque_Res"]);
        arrDataPosition[11] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Peak_Angle"]);
        arrDataPosition[12] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Angle_Res"]);
        arrDataPosition[13] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Peak_Curr"]);
        // Slot 14 is read under the fdl_Cycle_Time spelling, the same name the bulk-copy map uses,
        // so the two stay aligned.
        arrDataPosition[14] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fdl_Cycle_Time"]);
        arrDataPosition[15] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Strategy_Type"]);
        arrDataPosition[16] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Torque_Hi_Limit"]);
        arrDataPosition[17] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Torque_Lo_Limit"]);
        arrDataPosition[18] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Angle_Hi_Limit"]);
        arrDataPosition[19] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Angle_Lo_Limit"]);
        arrDataPosition[20] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Control_Point"]);
        arrDataPosition[21] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Downshift_Speed"]);
        arrDataPosition[22] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Free_Speed"]);
        arrDataPosition[23] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_TR"]);
        arrDataPosition[24] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Dual_Slop_A_Hi"]);
        arrDataPosition[25] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Dual_Slope_A_Lo"]);
        arrDataPosition[26] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Dual_Slope_B_Hi"]);
        arrDataPosition[27] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Dual_Slope_B_Lo"]);
        arrDataPosition[28] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Gradient_Hi"]);
        arrDataPosition[29] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Gradient_Lo"]);
        arrDataPosition[30] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Final_Slope"]);
        arrDataPosition[31] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Torque_At_Seat"]);
        arrDataPosition[32] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Angle_At_Seat"]);
        arrDataPosition[33] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Min_Drag_Torque"]);
        arrDataPosition[34] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Peak_Slope"]);
        arrDataPosition[35] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Prev_Torque_Slope"]);
        arrDataPosition[36] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Peak_CutIn_Torque"]);
        arrDataPosition[37] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Peak_Prev_Torque"]);
        arrDataPosition[38] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Avg_Prev_Torque"]);
        arrDataPosition[39] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Peak_Drag_Torque"]);
        arrDataPosition[40] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Avg_Drag_Torque"]);
        arrDataPosition[41] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Bar_Code"]);
        arrDataPosition[42] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Total_Gang_Count"]);
        arrDataPosition[43] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Curr_Gang_Count"]);
        arrDataPosition[44] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Torque_Units"]);
        arrDataPosition[45] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Tool_Sl_No"]);
        arrDataPosition[46] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_ShutDown_Code"]);
        arrDataPosition[47] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_CP_Res"]);
        arrDataPosition[48] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Gradient_Res"]);
        arrDataPosition[49] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Dual_Slope_A_Res"]);
        arrDataPosition[50] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Dual_Slope_B_Res"]);
        arrDataPosition[51] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Unusual_Fault"]);
        arrDataPosition[52] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Motor_Torque"]);
        arrDataPosition[53] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Freespeed_Test"]);
        arrDataPosition[54] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Max_Tool_Speed"]);
        // Slot 55 is the last written; slots beyond it in the caller's buffer are left untouched.
        arrDataPosition[55] = (ushort)Convert.ToInt16(tableSettings.Rows[0]["fld_Total_Angle"]);
    }
    /// <summary>
    /// Loads one config step from the first row of tableSettings. The empty-table, missing-column
    /// and DBNull failures described for GetEORFieldValues apply here too, and any setter calls
    /// made before a failing read have already been applied to objConfigStep.
    /// </summary>
    internal unsafe static void GetReverseStepData(int nParamSetID, CZaldaVikConfigStep* objConfigStep, DataTable tableSettings)
    {
        // Shut-off type and mode are fixed constants rather than table values, so every step built
        // here gets the same pair, whatever the row holds.
        SetShutOffType(objConfigStep, 0);
        SetShutOffMode(objConfigStep, 1);
        // The target, torque values and acceleration go through Convert.ToSingle, so a double or
        // decimal column is narrowed to float; for example, 12.345678901 becomes about 12.345679.
        SetTarget(objConfigStep, Convert.ToSingle(tableSettings.Rows[0]["fld_Target_Value"]));
        // The angle limits use Convert.ToInt32, which rounds a fractional value to the nearest
        // even integer: 2.5 becomes 2 and 3.5 becomes 4.
        SetAngleHiLimit(objConfigStep, Convert.ToInt32(tableSettings.Rows[0]["fld_Angle_Hi_Limit"]));
        SetAngleLoLimit(objConfigStep, Convert.ToInt32(tableSettings.Rows[0]["fld_Angle_Lo_Limit"]));
        // fld_Torque_Threshold and fld_Torque_Shiftdown are read only here and have no slot in the
        // result map above.
        SetTorqueThreshold(objConfigStep, Convert.ToSingle(tableSettings.Rows[0]["fld_Torque_Threshold"]));
        SetTorqueHiLimit(objConfigStep, Convert.ToSingle(tableSettings.Rows[0]["fld_Torque_Hi_Limit"]));
        SetTorqueLoLimit(objConfigStep, Convert.ToSingle(tableSettings.Rows[0]["fld_Torque_Lo_Limit"]));
        SetTorqueShiftdown(objConfigStep, Convert.ToSingle(tableSettings.Rows[0]["fld_Torque_Shiftdown"]));
        // The timeout, the two speeds and the mask are read as int and then cast to ushort, which
        // keeps only the low 16 bits under the default unchecked cast. For example, 70000 becomes
        // 4464 and -1 becomes 65535.
        SetStepTimeout(objConfigStep, (ushort)Convert.ToInt32(tableSettings.Rows[0]["fld_Step_Timeout"]));
        SetAcceleration(objConfigStep, Convert.ToSingle(tableSettings.Rows[0]["fld_Acceleration"]));
        SetFreeSpeed(objConfigStep, (ushort)Convert.ToInt32(tableSettings.Rows[0]["fld_Free_Speed"]));
        SetShiftdownSpeed(objConfigStep, (ushort)Convert.ToInt32(tableSettings.Rows[0]["fld_Shiftdown_Speed"]));
        // The mask is passed on as a raw 16-bit value; none of its bits is interpreted here.
        SetMask(objConfigStep, (ushort)Convert.ToInt32(tableSettings.Rows[0]["fld_Mask"]));
    }
}
