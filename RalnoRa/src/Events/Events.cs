/*
 * Declares event kinds and event classes. Event exposes three name strings and a SCRIPTDATA value
 * through getter-only properties over private fields, so only code inside the class can set them.
 */
using QuanoNex.ScriptData; 

namespace RalnoRa.Events
{
    /// <summary>
    /// onMetaData is pinned to 0, so it is the default value of an uninitialized EventType field;
    /// playEvent follows as 1.
    /// </summary>
    public enum EventType { onMetaData = 0, playEvent }


    public class Event
    {
        private string _eventName = null;
        private string _eventName1 = null;
        private string _eventName2 = null;

        private SCRIPTDATA _scriptData = null;

        public Event(SCRIPTDATA scriptData)
        {


        }

        public string EventName
        {
            get { return _eventName; }
        }

        public string EventName1
        {
            get { return _eventName1; }
        }

        public string EventName2
        {
            get { return _eventName2; }
        }

        public SCRIPTDATA ScriptData
        {
            get { return _scriptData; }
        }
    }


    public class UserCreatedEvent
    {
        public UserCreatedEvent()
        {

        }
    }


    public class StreamManagerId_MainstreamEvent
    {
        public StreamManagerId_MainstreamEvent()
        {

        }
    }




    public class VoipId_MainstreamEvent
    {
        public VoipId_MainstreamEvent()
        {

        }
    }
    
    public class FLVEvent
    {
        private int _numberOfArguments = 0;

        /// <summary>
        /// _methodName and _eventCode start as empty strings rather than null, unlike the name
        /// fields in Event.
        /// </summary>
        private string _methodName = "";
        private string _eventCode  = "";


        public FLVEvent()
        {


        }

    }
}
