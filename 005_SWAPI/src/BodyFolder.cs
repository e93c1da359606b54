namespace SW_API
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// BodyFolder provides an application programming interface used to operate on a body folder within a part document.
    /// </summary>
    public class BodyFolder
    {
        //Gets or sets instance of SolidWorks body folder
        internal SolidWorks.Interop.sldworks.BodyFolder _bodyFolder;

        //SolidWorks Instance
        private SldWorks _swInstance;

        /// <summary>
        /// Initializes body folder in part document
        /// </summary>
        /// <param name="bodyFolder"></param>
        /// <param name="swInstance"></param>
        internal BodyFolder(SolidWorks.Interop.sldworks.BodyFolder bodyFolder, SldWorks swInstance)
        {
            this._bodyFolder = bodyFolder;
            this._swInstance = swInstance;
        }

        /// <summary>
        /// Gets body folder type
        /// </summary>
        public BodyFolderType Type
        {
            get { return (BodyFolderType)_bodyFolder.Type; }
        }

        /// <summary>
        /// Gets the number of body objects in this body folder.
        /// </summary>
        /// <returns>Number of body object in this body folder</returns>
        public int GetBodyCount()
        {
            return _bodyFolder.GetBodyCount();
        }
        
        /// <summary>
        /// Gets array body objects associated with this folder.
        /// </summary>
        /// <returns><see cref="List{T}">List</see> of <see cref="Body">Body</see> objects associated with this body folder, or an empty list if there are no bodies in this folder</returns>
        public List<Body> GetBodies()
        {
            List<Body> result = new();
            // The native call returns a variant array or null; null means the folder holds no
            // bodies and yields an empty list.
            dynamic? body = _bodyFolder.GetBodies();
            if (body is null)
                return result;
            
            foreach (var item in body as IEnumerable)
            {
                // Elements that are not Body2 are skipped silently, so the result can be shorter
                // than GetBodyCount.
                SolidWorks.Interop.sldworks.Body2? bod = item as SolidWorks.Interop.sldworks.Body2;
                if (bod is not null) result.Add(new Body(bod, _swInstance));
            }
            return result;
        }

        /// <summary>
        /// Gets solid body folder or sheet metal body folder in a part document.
        /// </summary>
        /// <returns><see cref="Feature">Feature</see> associated with this body folder object</returns>
        public Feature GetFeature()
        {
            // The wrapper is created with RM_RELEASE, so disposing it releases this feature
            // reference.
            return new Feature(_bodyFolder.GetFeature(), _swInstance, SWComObject.ReleaseMode.RM_RELEASE);
        }

        /// <summary>
        /// Updates the children of a body folder that contains the cut lists. <seealso cref="Body.GetCutList()">Body.GetCutList</seealso>
        /// </summary>
        /// <returns><see langword="true"/> if the cut list is successfully updated, otherwise <see langword="false"/></returns>
        public bool UpdateCutList()
        {
            return _bodyFolder.UpdateCutList();
        }

        /// <summary>
        /// Indicates what cut lists are being stored in the given body folder
        /// </summary>
        /// <returns><see cref="CutListType">CutListType</see> enumerator</returns>
        public CutListType GetCutlistType()
        {
            return (CutListType)_bodyFolder.GetCutListType();
        }
    }
}
