/*
 * Posts the feedback text and contact field to the app center's feedback endpoint and shows a busy
 * indicator while the request runs. Empty feedback sends nothing. On success a tip appears and the
 * dialog closes; otherwise an error tip appears and the dialog stays open for a retry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace BrideRia
{
    public class FeedbackDialog : Dialog
    {
        public InputField fbContent;

        public InputField contactInfo;

        public override void OnButtonConfirm()
        {
            if (string.IsNullOrEmpty(fbContent.text))
            {
                return;
            }

            HTTPClient http = new HTTPClient(this, Game.appCenterURL);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("content", fbContent.text);
            dic.Add("contact", contactInfo.text);
            dic.Add("bundleID", Application.bundleIdentifier);
			dic.Add("idfa", "emptyunity");

            var indicator = UI.ShowIndicator(null);
            http.POST("feedback", dic, (WWW www) => {
                // The indicator closes before either outcome, so it never stays on screen.
                indicator.Close();
                if (www.isDone && string.IsNullOrEmpty(www.error))
                {
                    UI.ShowTips("感谢您的反馈");
                    this.Close();
                }
                else
                {
                    UI.ShowTips("网络错误，请稍后再试");
                }
            }, 60f);
        }
    }

}
