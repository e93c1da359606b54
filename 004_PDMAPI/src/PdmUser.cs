using EPDM.Interop.epdm;
using System.Collections.Generic;

namespace PDM_API
{
    /// <summary>
    /// Wraps one PDM user. ID is read from the PDM object on every access, not stored.
    /// </summary>
    public class PdmUser
    {
        internal IEdmUser5 _user;

        public PdmUser(IEdmUser5 user)
        {
            _user = user;
        }

        public int ID
        {
            get { return _user.ID; }
        }
    }

    /// <summary>
    /// Wraps one PDM user group. ID and Name are read from the PDM object on every access.
    /// </summary>
    public class PdmUserGroup
    {
        internal IEdmUserGroup5 _group;

        public PdmUserGroup(IEdmUserGroup5 group)
        {
            _group = group;
        }

        public int ID
        {
            get { return _group.ID; }
        }

        public string Name
        {
            get { return _group.Name; }
        }

        /// <summary>
        /// Adds the users to the group; users already in it stay once.
        /// </summary>
        public void AddUsers(List<int> userIds)
        {
            // The list is copied to an array for the COM call.
            _group.AddMembers(userIds.ToArray());
        }
    }
}
