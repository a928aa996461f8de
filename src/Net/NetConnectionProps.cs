/*
 * Holds one connection's properties: the constructor stores seven values, and read-only properties
 * return them unchanged. Nothing is validated, converted or recomputed, and no member changes a
 * field after construction. NetConnection supplies the values and adds the raw interface type
 * beside the interface members.
 */
using System;

namespace Pritebex.Net
{
    //Used to build structure of network connection info
    public class NetConnectionProps : INetConnectionProps
    {
        private uint characteristics;
        private string deviceName;
        private string guid;
        private tagNETCON_MEDIATYPE mediaType;
        private string name;
        private tagNETCON_STATUS status;
        private IF_TYPE ifType;

        /// <summary>
        /// Arguments are stored exactly as given, so null strings stay null and are later returned
        /// as null.
        /// </summary>
        public NetConnectionProps(uint chara,
                                    string devName,
                                    string guid,
                                    tagNETCON_MEDIATYPE mediaType,
                                    string name,
                                    tagNETCON_STATUS status,
                                    IF_TYPE ifType
            )
        {
            this.characteristics = chara;
            this.deviceName = devName;   // Friendly name
            this.guid = guid;   // Adapter name
            this.mediaType = mediaType; // TYPE_802_3/...
            this.name = name;
            this.status = status;
            this.ifType = ifType;
        }

        #region INetConnectionProps 成员

        /// <summary>
        /// NetConnection always passes 0, so this reads 0 for every adapter built there.
        /// </summary>
        public uint Characteristics
        {
            get { return characteristics; }
        }

        public string DeviceName
        {
            get { return deviceName; }
        }

        /// <summary>
        /// Returns whatever the guid argument held; NetConnection fills it with the adapter name.
        /// </summary>
        public string Guid
        {
            get { return guid; }
        }

        public tagNETCON_MEDIATYPE MediaType
        {
            get { return mediaType; }
        }

        /// <summary>
        /// For objects built by NetConnection, this equals DeviceName because both come from the
        /// friendly name.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        public tagNETCON_STATUS Status
        {
            get { return status; }
        }

        #endregion

        /// <summary>
        /// Sits outside the interface region, so it is reachable only through the concrete
        /// NetConnectionProps type.
        /// </summary>
        public IF_TYPE IfType
        {
            get { return ifType; }
        }
    }
}
