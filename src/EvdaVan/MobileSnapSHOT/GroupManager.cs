using UnityEngine;
using System.Collections.Generic;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Shows and hides panels by group.
    /// </summary>
    public class GroupManager : MonoBehaviour
    {
        public static GroupManager Instance;

        public List<Member> Members = new List<Member>();

        void Awake()
        {
            Instance = this;
        }

        public void EnableGroup(string groupName, bool enable)
        {
            foreach (Member member in Members)
            {
                if (member.GroupName == groupName)
                {
                    member.gameObject.SetActive(enable);
                }
            }
        }

        /// <summary>
        /// Shows the named member and hides the rest of its group.
        /// </summary>
        public void EnableOnlyMember(string groupName, string name)
        {
            foreach (Member member in Members)
            {
                if (member.GroupName == groupName)
                {
                    member.gameObject.SetActive(member.Name == name);
                }
            }
        }
    }
}
