/*
 * Holds the currently selected device (type, host, port, ID and state) and notifies listeners.
 * Assigning Host raises SelectSection, and SetState raises StateModify; each passes this instance.
 * Assigning ID, State, Port or DeviceType directly raises nothing, so any state change listeners
 * must see has to go through SetState.
 */
using System;

namespace LordeTro.Model
{
  public class DeviceSelectionModel
  {
     #region 选中事件
     public delegate void SelectSectionHandler(DeviceSelectionModel section);
     private SelectSectionHandler _selectSection = null;
     #endregion
     #region 状态修改事件定义
     public delegate void StateModifyHandler(DeviceSelectionModel section);
     private StateModifyHandler _stateModify = null;
     #endregion
     #region 属性
     private string _devType;
     private string _host;
     private int _port;
     private string _id;
     private int _state;

     public event SelectSectionHandler SelectSection
     {
        add { _selectSection += value; }
        remove { _selectSection -= value; }
     }
     //状态更新事件
     public event StateModifyHandler StateModify
     {
        add { _stateModify += value; }
        remove { _stateModify -= value; }
     }

     public string ID
     {
        get { return _id; }
        set { _id = value; }
     }
     public string Host
     {
        get { return _host; }
        set 
        {
           _host = value;
           if (_selectSection != null)
           {
              // Raised on every assignment, even when the host is unchanged.
              _selectSection(this); 
           }
        }
     }
     public int Port
     {
        get { return _port; }
        set { _port = value; }
     }
     public string DeviceType
     {
        get { return _devType; }
        set { _devType = value; }
     }
     public int State
     {
        get { return _state; }
        set { _state = value; }
     }
     public void SetState(string id, int state)
     {
        _id = id;
        _state = state;
        if (_stateModify != null)
        {
           _stateModify(this); 
        }
     }
     /// <summary>
     /// DeviceType must be set first, because a null type throws NullReferenceException; the
     /// comparison is exact and case-sensitive.
     /// </summary>
     public bool IsIPC { get { return _devType.Equals("QV_IPC"); } }
     public bool IsNVR { get { return _devType.Equals("QV_NVR"); } }
     
     #endregion
  }
}
