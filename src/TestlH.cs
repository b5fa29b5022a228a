/*
 * Provides a test harness of payment buttons whose results are logged through MyDebug. Awake keeps
 * the first object alive across scene loads. On Android and iOS it also turns on this component
 * and the MyDebug on the same object. Each button calls a payment or init entry point directly.
 */
using UnityEngine;

public class TestlH : MonoBehaviour {
    public	PayWay	payWay;

    private static bool hasInScene = false;

    void Awake()
    {
        if (hasInScene)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            hasInScene = true;
        }

        // GetComponent needs a MyDebug on this GameObject. On other platforms the enabled states
        // stay as they were set in the scene.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            enabled = true;
            GetComponent<MyDebug>().enabled = true;
        }
    }

    void Start()
    {
        // Start follows every Awake in the scene, so a MyDebug here has already registered as
        // Instance.
        MyDebug.Log("test MyDebug.Log");
    }

    void OnGUI()
   {

	   //	打开支付界面(testProduct)
	   if (GUILayout.Button("open payway", GUILayout.Width(260), GUILayout.Height(50)))
	   {
		   payWay	=	PayWay.Mobile;
		   // OnPayWaySelected is passed to the widget as its selection callback.
		   ContainerWidgets.Instance.ShowWidgetPayWay(payWay, 1f, new Items(2, 3), OnPayWaySelected, null);
	   }		
		
	   GUILayout.Space(40);

	   if (GUILayout.Button("show device sim", GUILayout.Width(260), GUILayout.Height(50)))
	   {
		   MyDebug.Log("payway: " + StaticData.PayWay);
	   }		
		
	   GUILayout.Space(40);

	   if (GUILayout.Button("Init mobile", GUILayout.Width(260), GUILayout.Height(50)))
	   {
		   IAP_Creator creator	=	IAP_Creator_Mono.Instance.IapCreator;
           MyDebug.Log("----" + creator);
		   creator.GetChinaMobileIAP().Init();
	   }

       GUILayout.Space(40);

       if (GUILayout.Button("Init iap", GUILayout.Width(260), GUILayout.Height(50)))
	   {
		   BuyItems.InitIAP();
	   }

       GUILayout.Space(40);

       if (GUILayout.Button("buy testProduct by alipay", GUILayout.Width(260), GUILayout.Height(50)))
	   {
		   IAP_Creator creator	=	IAP_Creator_Mono.Instance.IapCreator;
		   // A null creator is treated as a platform without purchase support.
		   if (creator == null)
		   {
			   MyDebug.Log ("platform not support");
		   }
		   else
		   {
			   creator.GetAlipayIAP().PayForProduct(IAPProductEnum.ProductForTest);
		   }
	   }

       GUILayout.Space(40);

       if (GUILayout.Button("buy testProduct by mobile", GUILayout.Width(260), GUILayout.Height(50)))
	   {
		   IAP_Creator creator	=	IAP_Creator_Mono.Instance.IapCreator;
		   if (creator == null)
		   {
			   MyDebug.Log ("platform not support");
		   }
		   else
		   {
			   creator.GetChinaMobileIAP().PayForProduct(IAPProductEnum.Diamond30);
		   }
	   }
   }

   /// <summary>
   /// The payment-way widget calls this with the chosen way, cost and item, and it only prints
   /// them.
   /// </summary>
   void	OnPayWaySelected(PayWay payway, float cost, Items item)
   {
	   print ("OnPayComplete: " + payway + cost);
       print(item.item.ToString() + "--item--" + item.count);
   }
}
