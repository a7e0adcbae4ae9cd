/*
 * Shows a credits popup whose text is picked from a fixed set of static strings by the PlayerPrefs
 * value stored under "whoareyou". Any other value, including an unset key, falls back to Info360.
 * Open also binds the close button. Update hides the popup on its own once totAnim's animation
 * stops playing, so the popup stays up only while that animation runs, unless it is closed first.
 */
using UnityEngine;

public class UIPopupCredit : MonoBehaviour
{
    public GameObject totAnim;
    public UIButton btnClose;
    public UILabel CompanyInfo;

    /// <summary>
    /// The static texts differ in version line, licensing statement and contact block; each line
    /// break is written as \r\n so the label shows it.
    /// </summary>
    private static string InfoKYSM = "旋风跑跑\r\n版本：V1.2.0\r\n\r\n样例研发工作室为《旋风跑跑》游戏的软件著作权人。\r\n\r\n样例研发工作室授权样例发行工作室在中国大陆从事本游戏的商业运营。\r\n\r\n同时负责处理本游戏运营的相关客户服务和技术支持。\r\n\r\n游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场。\r\n\r\n样例发行工作室\r\n网址： www.publisher.example\r\n客服电话：400 000 0000\r\n客服邮箱：support@publisher.example\r\n";
	
	private static string InfoGD = "旋风跑跑\r\n版本：V1.2.0\r\n\r\n样例研发工作室为《旋风跑跑》游戏的软件著作权人。\r\n\r\n样例研发工作室授权样例发行工作室在中国大陆从事本游戏的商业运营。\r\n\r\n样例发行工作室授权中国移动游戏基地在中国大陆从事本游戏的商业运营，\r\n同时负责处理本游戏运营的相关客户服务和技术支持。\r\n\r\n游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场，\r\n中国移动游戏基地对此不承担任何法律责任。\r\n\r\n样例发行工作室\r\n网址： www.publisher.example\r\n客服电话：400 000 0000\r\n客服邮箱：support@publisher.example\r\n";
	
	private static string InfoMM = "旋风跑跑\r\n版本：V1.2.0\r\n\r\n样例研发工作室为《旋风跑跑》游戏的软件著作权人。\r\n\r\n样例研发工作室授权样例运营工作室在中国大陆从事本游戏的商业运营\r\n，同时负责处理本游戏运营的相关客户服务和技术支持。\r\n\r\n游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场。\r\n\r\n样例运营工作室\r\n网址: www.publisher.example\r\n客服电话:400 000 0000\r\n客服邮箱:support@publisher.example\r\n\r\n\r\n";

	private static string InfoLT = "旋风跑跑\r\n版本：V1.2.0\r\n\r\n样例研发工作室为《旋风跑跑》游戏的软件著作权人。\r\n\r\n样例研发工作室授权样例发行工作室在中国大陆从事本游戏的商业运营。\r\n\r\n同时负责处理本游戏运营的相关客户服务和技术支持。\r\n\r\n游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场。\r\n\r\n样例发行工作室\r\n网址： www.publisher.example\r\n客服电话：400 000 0000\r\n客服邮箱：support@publisher.example\r\n";

	private static string InfoDX = "旋风跑跑\r\n版本：V1.2.0\r\n\r\n样例研发工作室为《旋风跑跑》游戏的软件著作权人。\r\n\r\n样例研发工作室授权样例发行工作室在中国大陆从事本游戏的商业运营。\r\n\r\n样例发行工作室授权中国电信爱游戏在中国大陆从事本游戏的商业运营，\r\n同时负责处理本游戏运营的相关客户服务和技术支持。\r\n\r\n游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场，\r\n中国电信爱游戏对此不承担任何法律责任。\r\n\r\n样例发行工作室\r\n网址： www.publisher.example\r\n客服电话：400 000 0000\r\n客服邮箱：support@publisher.example\r\n";

	private static string Info360 = "旋风跑跑单机版\r\n版本：V1.3.0\r\n\r\nExample Entertainment Limited为《旋风跑跑单机版》游戏的软件著作权人。\r\n\r\nExample Entertainment Limited授权样例平台公司在中国大陆从事本游戏的商业运营。\r\n\r\n同时负责处理本游戏运营的相关客户服务和技术支持。\r\n\r\n游戏中的文字、图片等内容均为游戏版权所有者的个人态度或立场，\r\n中国移动游戏基地对此不承担任何法律责任。\r\n\r\n\r\n公司名称: 样例平台公司\r\n网址:www.platform.example\r\n客服电话:010-00000000\r\n客服邮箱:support@platform.example \r\n\r\n\r\n\r\n";

    /// <summary>
    /// 打开
    /// </summary>
    public void Open()
    {
        gameObject.SetActive(true);
        // Each branch reads the same key again, and the first matching value wins.
        if(PlayerPrefs.GetString("whoareyou") == "YidongGD")
        {
            CompanyInfo.text = InfoGD;
        }
        else if(PlayerPrefs.GetString("whoareyou") == "YidongMM")
        {
            CompanyInfo.text = InfoMM;
        }
        else if(PlayerPrefs.GetString("whoareyou") == "Liantong")
        {
            CompanyInfo.text = InfoLT;
        }
        else if(PlayerPrefs.GetString("whoareyou") == "Dianxin")
        {
            CompanyInfo.text = InfoDX;
        }
        else if (PlayerPrefs.GetString("whoareyou") == "360GWB")
        {
            CompanyInfo.text = Info360;
        }
        else if (PlayerPrefs.GetString("whoareyou") == "Rennetix_kysm")
        {
            CompanyInfo.text = InfoKYSM;
        }
        else if (PlayerPrefs.GetString("whoareyou") == "Rennetix_sytx")
        {
            // This value reuses InfoMM rather than having its own text.
            CompanyInfo.text = InfoMM;
        }
        else
        {
            // Any unrecognised or missing value falls back to Info360, the same text the 360GWB
            // branch uses.
            CompanyInfo.text = Info360;
        }
        // 事件绑定
        UIEventListener.Get(btnClose.gameObject).onClick -= OnSelectReturn;
        UIEventListener.Get(btnClose.gameObject).onClick += OnSelectReturn;
    }
    /// <summary>
    /// 按下返回按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnSelectReturn(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
        // When totAnim has no Animation component this check is skipped, and the popup stays until
        // the button closes it; if the animation is not playing on the first frame after Open, the
        // popup hides at once.
        if (totAnim.animation != null)
        {
            if(!totAnim.animation.isPlaying)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
