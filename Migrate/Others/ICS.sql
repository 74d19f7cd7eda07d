-- Creates the local database ICS with one table for each table the Database Manager migrates.
CREATE DATABASE ICS;
GO
USE ICS;
GO
CREATE TABLE tbl_EOR_Data (
    fld_Job_ID REAL,
    fld_Cycle_No REAL,
    fld_Powerhead_Cycle_No REAL,
    fld_Spindle_No REAL,
    fld_Config_No REAL,
    fld_Step_No REAL,
    fld_Date REAL,
    fld_Time REAL,
    fld_Cycle_Res REAL,
    fld_Peak_Torque REAL,
    fld_Torque_Res REAL,
    fld_Peak_Angle REAL,
    fld_Angle_Res REAL,
    fld_Peak_Curr REAL,
    fdl_Cycle_Time REAL,
    fld_Strategy_Type REAL,
    fld_Torque_Hi_Limit REAL,
    fld_Torque_Lo_Limit REAL,
    fld_Angle_Hi_Limit REAL,
    fld_Angle_Lo_Limit REAL,
    fld_Control_Point REAL,
    fld_Downshift_Speed REAL,
    fld_Free_Speed REAL,
    fld_TR REAL,
    fld_Dual_Slop_A_Hi REAL,
    fld_Dual_Slope_A_Lo REAL,
    fld_Dual_Slope_B_Hi REAL,
    fld_Dual_Slope_B_Lo REAL,
    fld_Gradient_Hi REAL,
    fld_Gradient_Lo REAL,
    fld_Final_Slope REAL,
    fld_Torque_At_Seat REAL,
    fld_Angle_At_Seat REAL,
    fld_Min_Drag_Torque REAL,
    fld_Peak_Slope REAL,
    fld_Prev_Torque_Slope REAL,
    fld_Peak_CutIn_Torque REAL,
    fld_Peak_Prev_Torque REAL,
    fld_Avg_Prev_Torque REAL,
    fld_Peak_Drag_Torque REAL,
    fld_Avg_Drag_Torque REAL,
    fld_Bar_Code REAL,
    fld_Total_Gang_Count REAL,
    fld_Curr_Gang_Count REAL,
    fld_Torque_Units REAL,
    fld_Tool_Sl_No REAL,
    fld_ShutDown_Code REAL,
    fld_CP_Res REAL,
    fld_Gradient_Res REAL,
    fld_Dual_Slope_A_Res REAL,
    fld_Dual_Slope_B_Res REAL,
    fld_Unusual_Fault REAL,
    fld_Motor_Torque REAL,
    fld_Freespeed_Test REAL,
    fld_Max_Tool_Speed REAL,
    fld_Total_Angle REAL
);
CREATE TABLE tbl_Powerhead_EOR_Data (
    fld_Job_ID REAL,
    fld_Cycle_No REAL,
    fld_Powerhead_Cycle_No REAL,
    fld_Spindle_No REAL,
    fld_Config_No REAL,
    fld_Step_No REAL,
    fld_Date REAL,
    fld_Time REAL,
    fld_Cycle_Res REAL,
    fld_Peak_Torque REAL,
    fld_Torque_Res REAL,
    fld_Peak_Angle REAL,
    fld_Angle_Res REAL,
    fld_Peak_Curr REAL,
    fdl_Cycle_Time REAL,
    fld_Strategy_Type REAL,
    fld_Torque_Hi_Limit REAL,
    fld_Torque_Lo_Limit REAL,
    fld_Angle_Hi_Limit REAL,
    fld_Angle_Lo_Limit REAL,
    fld_Control_Point REAL,
    fld_Downshift_Speed REAL,
    fld_Free_Speed REAL,
    fld_TR REAL,
    fld_Dual_Slop_A_Hi REAL,
    fld_Dual_Slope_A_Lo REAL,
    fld_Dual_Slope_B_Hi REAL,
    fld_Dual_Slope_B_Lo REAL,
    fld_Gradient_Hi REAL,
    fld_Gradient_Lo REAL,
    fld_Final_Slope REAL,
    fld_Torque_At_Seat REAL,
    fld_Angle_At_Seat REAL,
    fld_Min_Drag_Torque REAL,
    fld_Peak_Slope REAL,
    fld_Prev_Torque_Slope REAL,
    fld_Peak_CutIn_Torque REAL,
    fld_Peak_Prev_Torque REAL,
    fld_Avg_Prev_Torque REAL,
    fld_Peak_Drag_Torque REAL,
    fld_Avg_Drag_Torque REAL,
    fld_Bar_Code REAL,
    fld_Total_Gang_Count REAL,
    fld_Curr_Gang_Count REAL,
    fld_Torque_Units REAL,
    fld_Tool_Sl_No REAL,
    fld_ShutDown_Code REAL,
    fld_CP_Res REAL,
    fld_Gradient_Res REAL,
    fld_Dual_Slope_A_Res REAL,
    fld_Dual_Slope_B_Res REAL,
    fld_Unusual_Fault REAL,
    fld_Motor_Torque REAL,
    fld_Freespeed_Test REAL,
    fld_Max_Tool_Speed REAL,
    fld_Total_Angle REAL
);
CREATE TABLE tbl_ConfigSet (fld_ParamSet_ID INT);
CREATE TABLE tbl_Engage_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_Angle_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_Backout_Step_Parameters (
    fld_ParamSet_ID INT,
    fld_Target_Value REAL,
    fld_Angle_Hi_Limit INT,
    fld_Angle_Lo_Limit INT,
    fld_Torque_Threshold REAL,
    fld_Torque_Hi_Limit REAL,
    fld_Torque_Lo_Limit REAL,
    fld_Torque_Shiftdown REAL,
    fld_Step_Timeout INT,
    fld_Acceleration REAL,
    fld_Free_Speed INT,
    fld_Shiftdown_Speed INT,
    fld_Mask INT
);
CREATE TABLE tbl_Delay_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_Drag_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_Jog_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_Retorque_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_Torque_Control_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_Yield_Control_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_Prevailing_Torque_Step_Parameters (fld_ParamSet_ID INT);
CREATE TABLE tbl_ParamSet (fld_ParamSet_ID INT);
CREATE TABLE tbl_ParamSet_Assign_Inputs (fld_ParamSet_ID INT);
CREATE TABLE tbl_ParamSet_Assign_Outputs (fld_ParamSet_ID INT);
CREATE TABLE tbl_ParamSet_Barcode_Criteria (fld_ParamSet_ID INT);
CREATE TABLE tbl_ParamSet_Barcode_Settings (fld_ParamSet_ID INT);
CREATE TABLE tbl_ParamSet_Ports (fld_ParamSet_ID INT);
CREATE TABLE tbl_Paramset_Spindle (fld_ParamSet_ID INT);
CREATE TABLE tbl_ParamSet_System_Info (fld_ParamSet_ID INT);
CREATE TABLE tbl_EOR_Data_Out_Format (
    fld_ParamSet_ID INT,
    fld_Job_ID SMALLINT,
    fld_Cycle_No SMALLINT,
    fld_Powerhead_Cycle_No SMALLINT,
    fld_Spindle_No SMALLINT,
    fld_Config_No SMALLINT,
    fld_Step_No SMALLINT,
    fld_Date SMALLINT,
    fld_Time SMALLINT,
    fld_Cycle_Res SMALLINT,
    fld_Peak_Torque SMALLINT,
    fld_Torque_Res SMALLINT,
    fld_Peak_Angle SMALLINT,
    fld_Angle_Res SMALLINT,
    fld_Peak_Curr SMALLINT,
    fdl_Cycle_Time SMALLINT,
    fld_Strategy_Type SMALLINT,
    fld_Torque_Hi_Limit SMALLINT,
    fld_Torque_Lo_Limit SMALLINT,
    fld_Angle_Hi_Limit SMALLINT,
    fld_Angle_Lo_Limit SMALLINT,
    fld_Control_Point SMALLINT,
    fld_Downshift_Speed SMALLINT,
    fld_Free_Speed SMALLINT,
    fld_TR SMALLINT,
    fld_Dual_Slop_A_Hi SMALLINT,
    fld_Dual_Slope_A_Lo SMALLINT,
    fld_Dual_Slope_B_Hi SMALLINT,
    fld_Dual_Slope_B_Lo SMALLINT,
    fld_Gradient_Hi SMALLINT,
    fld_Gradient_Lo SMALLINT,
    fld_Final_Slope SMALLINT,
    fld_Torque_At_Seat SMALLINT,
    fld_Angle_At_Seat SMALLINT,
    fld_Min_Drag_Torque SMALLINT,
    fld_Peak_Slope SMALLINT,
    fld_Prev_Torque_Slope SMALLINT,
    fld_Peak_CutIn_Torque SMALLINT,
    fld_Peak_Prev_Torque SMALLINT,
    fld_Avg_Prev_Torque SMALLINT,
    fld_Peak_Drag_Torque SMALLINT,
    fld_Avg_Drag_Torque SMALLINT,
    fld_Bar_Code SMALLINT,
    fld_Total_Gang_Count SMALLINT,
    fld_Curr_Gang_Count SMALLINT,
    fld_Torque_Units SMALLINT,
    fld_Tool_Sl_No SMALLINT,
    fld_ShutDown_Code SMALLINT,
    fld_CP_Res SMALLINT,
    fld_Gradient_Res SMALLINT,
    fld_Dual_Slope_A_Res SMALLINT,
    fld_Dual_Slope_B_Res SMALLINT,
    fld_Unusual_Fault SMALLINT,
    fld_Motor_Torque SMALLINT,
    fld_Freespeed_Test SMALLINT,
    fld_Max_Tool_Speed SMALLINT,
    fld_Total_Angle SMALLINT
);
CREATE TABLE tbl_Eth_EOR_Data_Out_Format (
    fld_ParamSet_ID INT,
    fld_Job_ID SMALLINT,
    fld_Cycle_No SMALLINT,
    fld_Powerhead_Cycle_No SMALLINT,
    fld_Spindle_No SMALLINT,
    fld_Config_No SMALLINT,
    fld_Step_No SMALLINT,
    fld_Date SMALLINT,
    fld_Time SMALLINT,
    fld_Cycle_Res SMALLINT,
    fld_Peak_Torque SMALLINT,
    fld_Torque_Res SMALLINT,
    fld_Peak_Angle SMALLINT,
    fld_Angle_Res SMALLINT,
    fld_Peak_Curr SMALLINT,
    fdl_Cycle_Time SMALLINT,
    fld_Strategy_Type SMALLINT,
    fld_Torque_Hi_Limit SMALLINT,
    fld_Torque_Lo_Limit SMALLINT,
    fld_Angle_Hi_Limit SMALLINT,
    fld_Angle_Lo_Limit SMALLINT,
    fld_Control_Point SMALLINT,
    fld_Downshift_Speed SMALLINT,
    fld_Free_Speed SMALLINT,
    fld_TR SMALLINT,
    fld_Dual_Slop_A_Hi SMALLINT,
    fld_Dual_Slope_A_Lo SMALLINT,
    fld_Dual_Slope_B_Hi SMALLINT,
    fld_Dual_Slope_B_Lo SMALLINT,
    fld_Gradient_Hi SMALLINT,
    fld_Gradient_Lo SMALLINT,
    fld_Final_Slope SMALLINT,
    fld_Torque_At_Seat SMALLINT,
    fld_Angle_At_Seat SMALLINT,
    fld_Min_Drag_Torque SMALLINT,
    fld_Peak_Slope SMALLINT,
    fld_Prev_Torque_Slope SMALLINT,
    fld_Peak_CutIn_Torque SMALLINT,
    fld_Peak_Prev_Torque SMALLINT,
    fld_Avg_Prev_Torque SMALLINT,
    fld_Peak_Drag_Torque SMALLINT,
    fld_Avg_Drag_Torque SMALLINT,
    fld_Bar_Code SMALLINT,
    fld_Total_Gang_Count SMALLINT,
    fld_Curr_Gang_Count SMALLINT,
    fld_Torque_Units SMALLINT,
    fld_Tool_Sl_No SMALLINT,
    fld_ShutDown_Code SMALLINT,
    fld_CP_Res SMALLINT,
    fld_Gradient_Res SMALLINT,
    fld_Dual_Slope_A_Res SMALLINT,
    fld_Dual_Slope_B_Res SMALLINT,
    fld_Unusual_Fault SMALLINT,
    fld_Motor_Torque SMALLINT,
    fld_Freespeed_Test SMALLINT,
    fld_Max_Tool_Speed SMALLINT,
    fld_Total_Angle SMALLINT
);
CREATE TABLE tbl_Plus_Settings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Plus_Bolt_Details (fld_ParamSet_ID INT);
CREATE TABLE tbl_Plus_Ident_Details (fld_ParamSet_ID INT);
CREATE TABLE tbl_Plus_Job_Details (fld_ParamSet_ID INT);
CREATE TABLE tbl_Plus_Paramset (fld_ParamSet_ID INT);
CREATE TABLE tbl_ICDM_PFCS (fld_ParamSet_ID INT);
CREATE TABLE tbl_Interbus (fld_ParamSet_ID INT);
CREATE TABLE tbl_ModBusRTU (fld_ParamSet_ID INT);
CREATE TABLE tbl_Profibus (fld_ParamSet_ID INT);
CREATE TABLE tbl_EthernetIP (fld_ParamSet_ID INT);
CREATE TABLE tbl_Devicenet (fld_ParamSet_ID INT);
CREATE TABLE tbl_FOP_Settings (fld_ParamSet_ID INT);
CREATE TABLE tbl_XML_Settings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_PCM_CycleLogData (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_CycleLogData (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_QuickSetup_Config (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_QuickSetup_ConfigSteps (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GeneralSetup (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_ParamSet (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_BarcodeCriteria (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_DateTimeSettings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_EthernetEOR (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_FieldBusSettings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_Inputvector (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_IOSettings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_LocalSettings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_NetworkSettings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_OpenProtocol (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_Outputvector (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_PFCS (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_PLUS (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_PLUS_BoltDetails (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_PLUS_ConfigData (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_PLUS_IDENTDetails (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_PLUS_JobDetails (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_SerialEOR (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_SerialSettings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_TightControl_ConfigSettings (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_TighteningControl (fld_ParamSet_ID INT);
CREATE TABLE tbl_Viper_GS_XMLSettings (fld_ParamSet_ID INT);
GO
