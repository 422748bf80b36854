/*
 * Singleton around the device camera. Start runs a coroutine on UnityTools.yxClient that asks for
 * camera permission and then plays the first camera at screen size. Pause halts the feed and, at
 * the end of the frame, copies the whole screen into a new texture. GetTexture returns the latest
 * copy, and SaveToFile writes it as PNG. Before the first Pause there is no texture, and
 * SaveToFile does nothing.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Common.Manager
{
    public class WebCameraMgr
    {
        private WebCamTexture webCamTexture;
        private string deviceName;
        private Texture2D texture;

        private static WebCameraMgr _i;

        private WebCameraMgr()
        {
            
        }

        public static WebCameraMgr i
        {
            get
            {
                if (_i == null)
                {
                    _i = new WebCameraMgr();
                }
                return _i;
            }
        }
		
		public void Start(){
			UnityTools.yxClient.StartCoroutine(StartPlay());
		}
		
		IEnumerator StartPlay(){
			
			yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
            if (Application.HasUserAuthorization(UserAuthorization.WebCam))
            {
                WebCamDevice[] devices = WebCamTexture.devices;
                // Uses the first device the platform lists.
                deviceName = devices[0].name;
                // Requests a screen-sized texture at 12 frames per second.
                webCamTexture = new WebCamTexture(deviceName, Screen.width, Screen.height, 12);
                webCamTexture.Play();

            }
		}

        public void Pause()
        {
            if (webCamTexture != null)
            {
                webCamTexture.Pause();
            }
			UnityTools.yxClient.StartCoroutine(PauseApply());
        }
		
		IEnumerator PauseApply(){
			// ReadPixels reads the screen buffer, so it waits until the frame has been fully
			// rendered.
			yield return new WaitForEndOfFrame();
            // Each Pause creates a new texture, replacing the reference to the previous one.
            texture = new Texture2D(Screen.width, Screen.height);
            texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
            texture.Apply();
		}

        public Texture2D GetTexture()
        {
            return texture;
        }

        public void SaveToFile(string file)
        {
            if (texture == null)
            {
                return;
            }
            byte[] bytes = texture.EncodeToPNG();
            File.WriteAllBytes(file, bytes);
        }
    }
}
