using UnityEngine;


public class ShareOption : MonoBehaviour {

	void shareFacebookCompleted(){		
		// Both messages have an empty title and a body text only.
		MobileNativeMessage msg = new MobileNativeMessage("","Status Posted successfully!");
	}

	void facebookNotAvailable(){		 
		MobileNativeMessage msg = new MobileNativeMessage("","Please login from facebook settings!");
	}
}
