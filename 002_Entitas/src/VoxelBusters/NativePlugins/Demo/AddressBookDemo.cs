/*
 * Adds contact list fields to the disabled-feature demo base: an editor-set row height and a
 * render cap of 50 contacts, plus column width, contacts, pictures and a scroll view.
 */
using VoxelBusters.Utility;
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo
{
	public class AddressBookDemo : NPDisabledFeatureDemo
	{
		#region Fields

        [SerializeField]
        private float                   m_eachRowHeight         = 150f;

        [SerializeField]
        private int                     m_maxContactsToRender   = 50;

        private float                   m_eachColumnWidth;
        private AddressBookContact[]    m_contactsInfo;
        private Texture[]               m_contactPictures;
        private GUIScrollView           m_contactsScrollView;

        #endregion
    }
}
