// Stand-in for the controller SDK's config step (CZaldaVikConfigStep) and the setters that
// Module1.GetReverseStepData calls; the SDK can't be had. A plain struct, one field per setter,
// and setters that store each value through the pointer.
#pragma warning disable 1591

public struct CZaldaVikConfigStep
{
    public int ShutOffType;
    public int ShutOffMode;
    public float Target;
    public int AngleHiLimit;
    public int AngleLoLimit;
    public float TorqueThreshold;
    public float TorqueHiLimit;
    public float TorqueLoLimit;
    public float TorqueShiftdown;
    public ushort StepTimeout;
    public float Acceleration;
    public ushort FreeSpeed;
    public ushort ShiftdownSpeed;
    public ushort Mask;
}

internal unsafe partial class Module1
{
    internal static void SetShutOffType(CZaldaVikConfigStep* pStep, int nValue) { pStep->ShutOffType = nValue; }
    internal static void SetShutOffMode(CZaldaVikConfigStep* pStep, int nValue) { pStep->ShutOffMode = nValue; }
    internal static void SetTarget(CZaldaVikConfigStep* pStep, float fValue) { pStep->Target = fValue; }
    internal static void SetAngleHiLimit(CZaldaVikConfigStep* pStep, int nValue) { pStep->AngleHiLimit = nValue; }
    internal static void SetAngleLoLimit(CZaldaVikConfigStep* pStep, int nValue) { pStep->AngleLoLimit = nValue; }
    internal static void SetTorqueThreshold(CZaldaVikConfigStep* pStep, float fValue) { pStep->TorqueThreshold = fValue; }
    internal static void SetTorqueHiLimit(CZaldaVikConfigStep* pStep, float fValue) { pStep->TorqueHiLimit = fValue; }
    internal static void SetTorqueLoLimit(CZaldaVikConfigStep* pStep, float fValue) { pStep->TorqueLoLimit = fValue; }
    internal static void SetTorqueShiftdown(CZaldaVikConfigStep* pStep, float fValue) { pStep->TorqueShiftdown = fValue; }
    internal static void SetStepTimeout(CZaldaVikConfigStep* pStep, ushort uValue) { pStep->StepTimeout = uValue; }
    internal static void SetAcceleration(CZaldaVikConfigStep* pStep, float fValue) { pStep->Acceleration = fValue; }
    internal static void SetFreeSpeed(CZaldaVikConfigStep* pStep, ushort uValue) { pStep->FreeSpeed = uValue; }
    internal static void SetShiftdownSpeed(CZaldaVikConfigStep* pStep, ushort uValue) { pStep->ShiftdownSpeed = uValue; }
    internal static void SetMask(CZaldaVikConfigStep* pStep, ushort uValue) { pStep->Mask = uValue; }
}
