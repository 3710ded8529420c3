/*
 * Defines wheel-group bit flags, a car pose-and-input snapshot, and a toggleable GUI interface.
 */
using System.Linq.Expressions;
using UnityEngine;

public enum JWheelType {
    Front = 1 << 0, 
    Back = 1 << 1, 
    /// <summary>
    /// Equals Front | Back, so it selects both axles.
    /// </summary>
    All = 3 , 
}

public struct JCarPoint {
    public Vector3 pos;
    public Quaternion rot;
    public Vector3 vel;
    public float accel;
    public float steer;
    public int gear;
}



public interface IToggledGui {
    void SetVisible(bool state);
    bool IsVisible();
    void SetEnable(bool state);
}
