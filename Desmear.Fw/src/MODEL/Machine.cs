using System;
using Floware;
using Floware.SQL;

namespace Desmear.Fw.MODEL
{
    /// <summary>
    /// No Key is given, unlike the other models.
    /// </summary>
    [NssModel(Table = "FWS_MACHINE")]
    [Serializable]
    public class Machine : Foco
    {
        public enum E_STATE { MANUAL, AUTO, }
        public enum E_INPUT_READY { EMPTY, PANEL, DUMMY, }

        public string ID { get; set; }   //PLC 연결 ID
        public E_STATE State { get; set; }   //운전 상태
        public E_INPUT_READY InputState { get; set; }  //운영 OPTION : 
        public bool InputEnable { get; set; }   //운영 OPTION : FALSE : STOP, TRUE : CONTINUE
        public bool MaterialEnable { get; set; } //운영 OPTION : 'MaterialEnable'
    }
}
