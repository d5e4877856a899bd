/*
 * Makes this object follow a Bone2D found on an assigned transform. The bone lookup is cached and
 * looked up again whenever the assigned transform changes, and LateUpdate copies the bone's world
 * position and rotation every frame.
 */
using UnityEngine;

namespace Anima2D
{
	public class Control : MonoBehaviour
	{
		//
		// Serialize Fields
		//
		
		[SerializeField]
		Transform m_BoneTransform;
		
		//
		// Properties
		//

        public Color color 
        { 
            get
            {
                if(m_CachedBone)
                {
                    Color myColor = m_CachedBone.color;
                    // Alpha is forced to 1 so the bone's tint shows fully opaque. This reads the
                    // cache directly, so the colour stays white until bone has been read once;
                    // LateUpdate does that.
                    myColor.a = 1f;
                    return myColor;
                }

                return Color.white;
            } 
        }

		public Bone2D bone
		{
			get
			{
				if(m_CachedBone)
				{
					// Clears the cache when the serialized transform has been reassigned, so the
					// lookup below runs again.
					if(m_BoneTransform != m_CachedBone.transform) m_CachedBone = null;
				}
			
				if(!m_CachedBone && m_BoneTransform){
					m_CachedBone = m_BoneTransform.GetComponent<Bone2D>();
				}
			
				return m_CachedBone;
			}
			set
			{ 
				m_BoneTransform = value.transform;
			}
		}
		
		Bone2D m_CachedBone;
		
		//
        // MonoBehaviour
        //
    
        void Start () 
        {
        }
    
    	void LateUpdate()
        {
			if(bone)
			{
            	transform.position = bone.transform.position;
           		transform.rotation = bone.transform.rotation;
			}          
        }	
	}
}
