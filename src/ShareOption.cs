/*
 * Each method opens a MobileNativeMessage popup with its own fixed status text.
 */
using UnityEngine;


public class ShareOption : MonoBehaviour {

	void shareFacebookCompleted(){		
		new MobileNativeMessage("","Status Posted successfully!");
	}

	void facebookNotAvailable(){		 
		new MobileNativeMessage("","Please login from facebook settings!");
	}
}
