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
        var str1 = "fld_Job_ID";
        var columnMapping0 = new SqlBulkCopyColumnMapping(str1, str1);
        bulkCopy.ColumnMappings.Add(columnMapping0);

        var str2 = "fld_Cycle_No";
        var columnMapping1 = new SqlBulkCopyColumnMapping(str2, str2);
        bulkCopy.ColumnMappings.Add(columnMapping1);

        var str3 = "fld_Powerhead_Cycle_No";
        var columnMapping2 = new SqlBulkCopyColumnMapping(str3, str3);
        bulkCopy.ColumnMappings.Add(columnMapping2);

        var str4 = "fld_Spindle_No";
        var columnMapping3 = new SqlBulkCopyColumnMapping(str4, str4);
        bulkCopy.ColumnMappings.Add(columnMapping3);

        var str5 = "fld_Config_No";
        var columnMapping4 = new SqlBulkCopyColumnMapping(str5, str5);
        bulkCopy.ColumnMappings.Add(columnMapping4);

        var str6 = "fld_Step_No";
        var columnMapping5 = new SqlBulkCopyColumnMapping(str6, str6);
        bulkCopy.ColumnMappings.Add(columnMapping5);

        // fld_Date and fld_Time are mapped as two separate columns with no conversion here, so
        // their source values must be types SqlBulkCopy can convert into the destination column
        // types.
        var str7 = "fld_Date";
        var columnMapping6 = new SqlBulkCopyColumnMapping(str7, str7);
        bulkCopy.ColumnMappings.Add(columnMapping6);

        var str8 = "fld_Time";
        var columnMapping7 = new SqlBulkCopyColumnMapping(str8, str8);
        bulkCopy.ColumnMappings.Add(columnMapping7);

        var str9 = "fld_Cycle_Res";
        var columnMapping8 = new SqlBulkCopyColumnMapping(str9, str9);
        bulkCopy.ColumnMappings.Add(columnMapping8);

        var str10 = "fld_Peak_Torque";
        var columnMapping9 = new SqlBulkCopyColumnMapping(str10, str10);
        bulkCopy.ColumnMappings.Add(columnMapping9);

        var str11 = "fld_Torque_Res";
        var columnMapping10 = new SqlBulkCopyColumnMapping(str11, str11);
        bulkCopy.ColumnMappings.Add(columnMapping10);

        var str12 = "fld_Peak_Angle";
        var columnMapping11 = new SqlBulkCopyColumnMapping(str12, str12);
        bulkCopy.ColumnMappings.Add(columnMapping11);

        var str13 = "fld_Angle_Res";
        var columnMapping12 = new SqlBulkCopyColumnMapping(str13, str13);
        bulkCopy.ColumnMappings.Add(columnMapping12);

        var str14 = "fld_Peak_Curr";
        var columnMapping13 = new SqlBulkCopyColumnMapping(str14, str14);
        bulkCopy.ColumnMappings.Add(columnMapping13);

        // This name is spelled fdl_Cycle_Time, and both the source and destination columns must
        // carry that exact spelling; GetEORFieldValues reads slot 14 under the same name.
        var str15 = "fdl_Cycle_Time";
        var columnMapping14 = new SqlBulkCopyColumnMapping(str15, str15);
        bulkCopy.ColumnMappings.Add(columnMapping14);

        var str16 = "fld_Strategy_Type";
        var columnMapping15 = new SqlBulkCopyColumnMapping(str16, str16);
        bulkCopy.ColumnMappings.Add(columnMapping15);

        var str17 = "fld_Torque_Hi_Limit";
        var columnMapping16 = new SqlBulkCopyColumnMapping(str17, str17);
        bulkCopy.ColumnMappings.Add(columnMapping16);

        var str18 = "fld_Torque_Lo_Limit";
        var columnMapping17 = new SqlBulkCopyColumnMapping(str18, str18);
        bulkCopy.ColumnMappings.Add(columnMapping17);

        var str19 = "fld_Angle_Hi_Limit";
        var columnMapping18 = new SqlBulkCopyColumnMapping(str19, str19);
        bulkCopy.ColumnMappings.Add(columnMapping18);

        var str20 = "fld_Angle_Lo_Limit";
        var columnMapping19 = new SqlBulkCopyColumnMapping(str20, str20);
        bulkCopy.ColumnMappings.Add(columnMapping19);

        var str21 = "fld_Control_Point";
        var columnMapping20 = new SqlBulkCopyColumnMapping(str21, str21);
        bulkCopy.ColumnMappings.Add(columnMapping20);

        var str22 = "fld_Downshift_Speed";
        var columnMapping21 = new SqlBulkCopyColumnMapping(str22, str22);
        bulkCopy.ColumnMappings.Add(columnMapping21);

        var str23 = "fld_Free_Speed";
        var columnMapping22 = new SqlBulkCopyColumnMapping(str23, str23);
        bulkCopy.ColumnMappings.Add(columnMapping22);

        var str24 = "fld_TR";
        var columnMapping23 = new SqlBulkCopyColumnMapping(str24, str24);
        bulkCopy.ColumnMappings.Add(columnMapping23);

        // The name is spelled fld_Dual_Slop_A_Hi, unlike the fld_Dual_Slope_ names after it; it
        // must match both tables exactly and is slot 24 in GetEORFieldValues.
        var str25 = "fld_Dual_Slop_A_Hi";
        var columnMapping24 = new SqlBulkCopyColumnMapping(str25, str25);
        bulkCopy.ColumnMappings.Add(columnMapping24);

        var str26 = "fld_Dual_Slope_A_Lo";
        var columnMapping25 = new SqlBulkCopyColumnMapping(str26, str26);
        bulkCopy.ColumnMappings.Add(columnMapping25);

        // From here on, each mapping comes from GetColumnMap, which is passed the same name twice,
        // and goes into the same collection, so the slot order continues unchanged.
        var str27 = "fld_Dual_Slope_B_Hi";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str27, str27));

        var str28 = "fld_Dual_Slope_B_Lo";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str28, str28));

        var str29 = "fld_Gradient_Hi";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str29, str29));

        var str30 = "fld_Gradient_Lo";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str30, str30));

        var str31 = "fld_Final_Slope";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str31, str31));

        var str32 = "fld_Torque_At_Seat";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str32, str32));

        var str33 = "fld_Angle_At_Seat";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str33, str33));

        var str34 = "fld_Min_Drag_Torque";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str34, str34));

        var str35 = "fld_Peak_Slope";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str35, str35));

        var str36 = "fld_Prev_Torque_Slope";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str36, str36));

        var str37 = "fld_Peak_CutIn_Torque";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str37, str37));

        var str38 = "fld_Peak_Prev_Torque";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str38, str38));

        var str39 = "fld_Avg_Prev_Torque";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str39, str39));

        var str40 = "fld_Peak_Drag_Torque";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str40, str40));

        var str41 = "fld_Avg_Drag_Torque";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str41, str41));

        var str42 = "fld_Bar_Code";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str42, str42));

        var str43 = "fld_Total_Gang_Count";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str43, str43));

        var str44 = "fld_Curr_Gang_Count";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str44, str44));

        var str45 = "fld_Torque_Units";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str45, str45));

        var str46 = "fld_Tool_Sl_No";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str46, str46));

        var str47 = "fld_ShutDown_Code";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str47, str47));

        var str48 = "fld_CP_Res";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str48, str48));

        var str49 = "fld_Gradient_Res";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str49, str49));

        var str50 = "fld_Dual_Slope_A_Res";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str50, str50));

        var str51 = "fld_Dual_Slope_B_Res";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str51, str51));

        var str52 = "fld_Unusual_Fault";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str52, str52));

        var str53 = "fld_Motor_Torque";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str53, str53));

        var str54 = "fld_Freespeed_Test";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str54, str54));

        var str55 = "fld_Max_Tool_Speed";
        bulkCopy.ColumnMappings.Add(GetColumnMap(str55, str55));

        var str56 = "fld_Total_Angle";
        // This is the 56th and last mapping, matching slot 55, the last slot GetEORFieldValues
        // writes.
        bulkCopy.ColumnMappings.Add(GetColumnMap(str56, str56));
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
