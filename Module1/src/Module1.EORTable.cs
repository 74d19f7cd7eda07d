/*
 * Turns one end-of-cycle result record into a DataRow whose columns are all single-precision
 * floats, and supplies helpers for building those columns and bulk-copy mappings. The record is a
 * contiguous run of 56 unsigned 16-bit words. GetEORTableParam defines the schema and must run on
 * a table before GetEORRowData fills rows from it, because the row writer looks up every column by
 * name. Column order matches buffer offset order, so column ordinal i holds word i. GetColumnMap
 * pairs a source column name with a destination name for SqlBulkCopy.
 */
#pragma warning disable 1591

using System;
using System.Data;
using System.Data.SqlClient;

internal partial class Module1
{
    /// <summary>
    /// Wraps the SqlBulkCopyColumnMapping constructor: strSourceColumn is the source column name
    /// in the DataTable and strDestinationColumn the destination column in the database table.
    /// Matching is by name: strSourceColumn must be one of GetEORTableParam's names, spelled
    /// as they appear there.
    /// </summary>
    internal static SqlBulkCopyColumnMapping GetColumnMap(string strSourceColumn, string strDestinationColumn)
    {
        return new SqlBulkCopyColumnMapping(strSourceColumn, strDestinationColumn);
    }

    /// <summary>
    /// Resolves the type from its name with Type.GetType, so strDataType must be assembly-qualified
    /// unless the type lives in mscorlib. Every call in this file passes System.Single, which
    /// resolves to float. Type.GetType returns null for a name it cannot resolve.
    /// </summary>
    internal static DataColumn GetDataColumn(string strDataType, string strColumnName)
    {
        DataColumn col = new DataColumn {
            DataType = Type.GetType(strDataType),
            ColumnName = strColumnName
        };
        return col;
    }

    /// <summary>
    /// Copies 56 consecutive words, offsets 0 through 55, into the row one column at a time.
    /// Nothing checks bounds, so ptrOutputPos must point at a buffer holding at least 56 readable
    /// ushort values, and the caller must keep that buffer valid (pinned if managed) for the whole
    /// call. rowData must come from a table already shaped by GetEORTableParam, since the indexer
    /// throws ArgumentException for a column name it cannot find.
    /// </summary>
    internal static unsafe void GetEORRowData(DataRow rowData, ushort* ptrOutputPos)
    {
        // Each ushort is converted to the column's Single type when stored. Every value up to
        // 65535 fits exactly in a float's 24-bit mantissa, so a raw 65535, for example, is stored
        // as 65535.0 with no rounding.
        rowData["fld_Job_ID"] = ptrOutputPos[0];
        rowData["fld_Cycle_No"] = ptrOutputPos[1];
        rowData["fld_Powerhead_Cycle_No"] = ptrOutputPos[2];
        rowData["fld_Spindle_No"] = ptrOutputPos[3];
        rowData["fld_Config_No"] = ptrOutputPos[4];
        rowData["fld_Step_No"] = ptrOutputPos[5];
        // Date and time each arrive as a single 16-bit word and are stored as that raw number,
        // with no conversion to a calendar value.
        rowData["fld_Date"] = ptrOutputPos[6];
        rowData["fld_Time"] = ptrOutputPos[7];
        rowData["fld_Cycle_Res"] = ptrOutputPos[8];
        rowData["fld_Peak_Torque"] = ptrOutputPos[9];
        rowData["fld_Torque_Res"] = ptrOutputPos[10];
        rowData["fld_Peak_Angle"] = ptrOutputPos[11];
        rowData["fld_Angle_Res"] = ptrOutputPos[12];
        rowData["fld_Peak_Curr"] = ptrOutputPos[13];
        // This column name must match the one in GetEORTableParam character for character, as
        // written, or the lookup fails.
        rowData["fdl_Cycle_Time"] = ptrOutputPos[14];
        rowData["fld_Strategy_Type"] = ptrOutputPos[15];
        rowData["fld_Torque_Hi_Limit"] = ptrOutputPos[16];
        rowData["fld_Torque_Lo_Limit"] = ptrOutputPos[17];
        rowData["fld_Angle_Hi_Limit"] = ptrOutputPos[18];
        rowData["fld_Angle_Lo_Limit"] = ptrOutputPos[19];
        rowData["fld_Control_Point"] = ptrOutputPos[20];
        rowData["fld_Downshift_Speed"] = ptrOutputPos[21];
        rowData["fld_Free_Speed"] = ptrOutputPos[22];
        rowData["fld_TR"] = ptrOutputPos[23];
        // This name is also spelled as in GetEORTableParam, so any change must be made in both
        // places.
        rowData["fld_Dual_Slop_A_Hi"] = ptrOutputPos[24];
        rowData["fld_Dual_Slope_A_Lo"] = ptrOutputPos[25];
        rowData["fld_Dual_Slope_B_Hi"] = ptrOutputPos[26];
        rowData["fld_Dual_Slope_B_Lo"] = ptrOutputPos[27];
        rowData["fld_Gradient_Hi"] = ptrOutputPos[28];
        rowData["fld_Gradient_Lo"] = ptrOutputPos[29];
        rowData["fld_Final_Slope"] = ptrOutputPos[30];
        rowData["fld_Torque_At_Seat"] = ptrOutputPos[31];
        rowData["fld_Angle_At_Seat"] = ptrOutputPos[32];
        rowData["fld_Min_Drag_Torque"] = ptrOutputPos[33];
        rowData["fld_Peak_Slope"] = ptrOutputPos[34];
        rowData["fld_Prev_Torque_Slope"] = ptrOutputPos[35];
        rowData["fld_Peak_CutIn_Torque"] = ptrOutputPos[36];
        rowData["fld_Peak_Prev_Torque"] = ptrOutputPos[37];
        rowData["fld_Avg_Prev_Torque"] = ptrOutputPos[38];
        rowData["fld_Peak_Drag_Torque"] = ptrOutputPos[39];
        rowData["fld_Avg_Drag_Torque"] = ptrOutputPos[40];
        rowData["fld_Bar_Code"] = ptrOutputPos[41];
        rowData["fld_Total_Gang_Count"] = ptrOutputPos[42];
        rowData["fld_Curr_Gang_Count"] = ptrOutputPos[43];
        rowData["fld_Torque_Units"] = ptrOutputPos[44];
        rowData["fld_Tool_Sl_No"] = ptrOutputPos[45];
        rowData["fld_ShutDown_Code"] = ptrOutputPos[46];
        rowData["fld_CP_Res"] = ptrOutputPos[47];
        rowData["fld_Gradient_Res"] = ptrOutputPos[48];
        rowData["fld_Dual_Slope_A_Res"] = ptrOutputPos[49];
        rowData["fld_Dual_Slope_B_Res"] = ptrOutputPos[50];
        rowData["fld_Unusual_Fault"] = ptrOutputPos[51];
        rowData["fld_Motor_Torque"] = ptrOutputPos[52];
        rowData["fld_Freespeed_Test"] = ptrOutputPos[53];
        rowData["fld_Max_Tool_Speed"] = ptrOutputPos[54];
        // 55 is the last offset read, which gives the 56-word record length; any words past it
        // are ignored.
        rowData["fld_Total_Angle"] = ptrOutputPos[55];
    }

    /// <summary>
    /// Appends 56 Single columns in the same order as the buffer offsets read by GetEORRowData, so
    /// ordinal i corresponds to word i. Adding a name that is already present raises
    /// DuplicateNameException, so this must run once per table.
    /// </summary>
    internal static void GetEORTableParam(DataTable tableParam)
    {
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Job_ID"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Cycle_No"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Powerhead_Cycle_No"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Spindle_No"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Config_No"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Step_No"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Date"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Time"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Cycle_Res"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Peak_Torque"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Torque_Res"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Peak_Angle"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Angle_Res"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Peak_Curr"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fdl_Cycle_Time"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Strategy_Type"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Torque_Hi_Limit"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Torque_Lo_Limit"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Angle_Hi_Limit"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Angle_Lo_Limit"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Control_Point"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Downshift_Speed"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Free_Speed"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_TR"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Dual_Slop_A_Hi"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Dual_Slope_A_Lo"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Dual_Slope_B_Hi"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Dual_Slope_B_Lo"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Gradient_Hi"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Gradient_Lo"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Final_Slope"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Torque_At_Seat"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Angle_At_Seat"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Min_Drag_Torque"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Peak_Slope"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Prev_Torque_Slope"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Peak_CutIn_Torque"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Peak_Prev_Torque"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Avg_Prev_Torque"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Peak_Drag_Torque"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Avg_Drag_Torque"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Bar_Code"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Total_Gang_Count"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Curr_Gang_Count"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Torque_Units"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Tool_Sl_No"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_ShutDown_Code"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_CP_Res"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Gradient_Res"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Dual_Slope_A_Res"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Dual_Slope_B_Res"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Unusual_Fault"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Motor_Torque"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Freespeed_Test"));
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Max_Tool_Speed"));
        // This final column matches offset 55, keeping the column count equal to the number of
        // words read per record.
        tableParam.Columns.Add(GetDataColumn("System.Single", "fld_Total_Angle"));
    }
}
