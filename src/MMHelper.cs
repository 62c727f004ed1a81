/*
 * Coroutine helpers on a self-creating singleton. They make named scene objects appear on
 * isometric positions or fade out, gate an action on network connectivity, and fade sprites, UI
 * images, text and canvas groups by alpha or brightness. They also move the player behind a camera
 * filter and force a one-frame variable sync. The Appear overloads chain inward: the name-based
 * forms work out the object type and whether to fade, the position-name form turns that name into
 * an iso position, and every path ends in the Vector3 form. Each fade raises or lowers a value by
 * Time.deltaTime / durationTime per frame, so callers should yield on it to wait for the end.
 */
using UnityEngine;
using System.Collections;
using PixelCrushers.DialogueSystem;
using UnityEngine.Events;
using Welravia;
using BehaviorDesigner.Runtime;
using uFrame.Kernel;

/// <summary>
/// The sprite branches of Appear go through Instance rather than this, so they run on the
/// singleton.
/// </summary>
public class MMHelper : AutoSingletonManager<MMHelper>
{

    public MMHelper()
    {
    }

    public override void InitManager()
    {
        base.InitManager();
    }

    //character, item 포지션이 아이소그래픽
    public IEnumerator Appear(string objName, Vector3 iosPos, int directionIndex = 1)
    {
        // Fading in happens only while the game status is Event; at any other time the object
        // shows at once.
        bool isFadeIn = MMTools.GameManager.GameStatus == GameStatus.Event;
        yield return StartCoroutine(Appear(MMTools.GetObjectType(objName), objName, iosPos, isFadeIn, directionIndex));
    }

    public IEnumerator Appear(string objName, string posName, int directionIndex = 1)
    {
        bool isFadeIn = MMTools.GameManager.GameStatus == GameStatus.Event;
        // Both names go through GetObjectType, so the position can be taken from any object type
        // that GetIsoPosition resolves.
        yield return StartCoroutine(Appear(MMTools.GetObjectType(objName), objName, MMTools.GetObjectType(posName), posName, isFadeIn, directionIndex));
    }

    public IEnumerator Appear(ObjectType objType, string objName, ObjectType posType, string posName, bool isFadeIn = false, int directionIndex = 1)
    {       
        Debug.LogFormat("ObjType : {0}, ObjName : {1}, PosType : {2}, PosName : {3}, isFadeIn : {4}, directionIndex : {5}"
            , objType, objName, posType, posName, isFadeIn, directionIndex);

        //exceptional case : myRoom_episode1_0
        bool isActorInDB = DialogueManager.MasterDatabase.GetActor(objName) != null;
        // Names not in the dialogue database skip this check. An actor whose Lua "Status" field
        // converts to Status_0 is never made to appear, and the coroutine ends without doing
        // anything.
        if (isActorInDB)
        {
            string prevObjStatus = DialogueLua.GetActorField(objName, "Status").AsString;
            ObjectStatus status = MMTools.ConvertStringToEnum<ObjectStatus>(prevObjStatus);
            
            if (status == ObjectStatus.Status_0)
            {
                Debug.LogWarning("object's status is Status_0. Can't change status in Status_0");
                yield break;
            }
        }

        // The position is looked up only after the status check passes. The Vector3 overload then
        // repeats the check, so direct callers of that overload are covered too.
        Vector3 iosPosition = MMTools.GetIsoPosition(posType, posName);
        yield return StartCoroutine(Appear(objType, objName, iosPosition, isFadeIn, directionIndex));
    }

    public IEnumerator Appear(ObjectType objType, string objName, Vector3 iosPos, bool isFadeIn = false, int directionIndex = 1)
    {
        Debug.LogFormat("ObjType : {0}, ObjName : {1}, iosPosition : {2}, isFadeIn : {3}, directionIndex : {4}"
            , objType, objName, iosPos, isFadeIn, directionIndex);

        //exceptional case : myRoom_episode1_0
        bool isActorInDB = DialogueManager.MasterDatabase.GetActor(objName) != null;
        if (isActorInDB)
        {
            string prevObjStatus = DialogueLua.GetActorField(objName, "Status").AsString;
            ObjectStatus status = MMTools.ConvertStringToEnum<ObjectStatus>(prevObjStatus);
            if (status == ObjectStatus.Status_0)
            {
                Debug.LogWarning("object's status is Status_0. can't change status in Status_0");
                yield break;
            }
        }
       
        // An existing object is reused and moved. Otherwise it is created at the target position,
        // facing the direction cast from directionIndex (default 1). If creation fails, an error
        // is logged and the coroutine stops.
        GameObject goObj = MMTools.GetObject(objType, objName);
        if(goObj == null)
        {
            goObj = MMTools.CreateObject(objType, objName, iosPos, isFadeIn, (ObjectDirection)directionIndex);
            if (goObj == null)
            {
                Debug.LogError("Faild CreateObject. objectName : " + objName);
                yield break;
            }
        }
        else
        {
            // A reused object is only moved; directionIndex is applied only when the object is
            // created.
            goObj.GetComponent<IsoObject>().Position = iosPos;            
        }

        //게임오브젝트가 비활성상태일 경우, 활성화
        if (goObj.activeSelf == false)
        {
            goObj.SetActive(true);
        }

        if (isFadeIn)
        {
            // Characters and items fade through their BaseObjectView. Every other type fades its
            // SpriteRenderer over 1.5 seconds.
            if (objType == ObjectType.Character || objType == ObjectType.Item)
            {
                BaseObjectView objView = goObj.GetComponent<BaseObjectView>();               
                yield return StartCoroutine(objView.FadeIn());
            }
            else
            {
                yield return MMHelper.Instance.FadeIn(goObj.GetComponent<SpriteRenderer>(), 1.5f);
            }
        }
        else
        {
            if (objType == ObjectType.Character || objType == ObjectType.Item)
            {
                BaseObjectView objView = goObj.GetComponent<BaseObjectView>();
                objView.SetVisible(true);
            }
            else
            {
                // Other types still go through the sprite fade here, with a 0.01 s duration. Once
                // a frame's delta time exceeds 0.01 s, alpha goes from 0 to at least 1 in one
                // step, and the renderer is enabled on the way.
                yield return MMHelper.Instance.FadeIn(goObj.GetComponent<SpriteRenderer>(), 0.01f);
            }
        }
    }

    public IEnumerator Disappear(string objName)
    {
        yield return StartCoroutine(Disappear(MMTools.GetObjectType(objName), objName));
    }

    public IEnumerator Disappear(ObjectType objType, string objName)
    {
        Debug.Log("[Disappear]");
        Debug.LogFormat("ObjType : {0}, ObjName : {1}", objType, objName);
       
        GameObject goObj = MMTools.GetObject(objType, objName);
        // A missing object only logs a warning, so callers that yield on Disappear carry on
        // normally.
        if (goObj != null)
        {
            BaseObjectView baseObj = goObj.GetComponent<BaseObjectView>();
            yield return StartCoroutine(baseObj.FadeOut(false));
        }
        else
        {
            Debug.LogWarningFormat("disappear failed. {0} could not be found. ", objName);
        }
    }

    /// <summary>
    /// Runs onConnected when the device is online. Otherwise it tells the player to check the
    /// connection and runs onNotConnected, if given.
    /// </summary>
    public IEnumerator ValidateInternetConnect(UnityAction onConnected, UnityAction onNotConnected)
    {
        // The check runs one frame after the coroutine starts. onConnected is called without a
        // null check, so it must be given; onNotConnected may be null.
        yield return null;
        if (MMTools.IsInternetConnected())
        {
            onConnected();
            yield break;
        }
        // Offline case: a modal popup with localized header, message and close-button text is
        // published before the optional fallback runs.
        uFrameKernel.EventAggregator.Publish(new ShowModalPopupCommand
        {
            Header = ResourceManager.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Internet),
            Description = ResourceManager.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_InternetConnectionCheck),
            YesDescription = ResourceManager.GetLocalizedText(GameDataEditor.GDEItemKeys.Game_LocalizedText_Local_Close)
        });
        if (onNotConnected != null)
        {
            onNotConnected();
        }
    }

    public IEnumerator FadeIn(TMPro.TextMeshProUGUI tmp, float durationTime)
    {
        tmp.gameObject.SetActive(true);
        tmp.color = new Color(tmp.color.r, tmp.color.g, tmp.color.b, 0f);
        // Example: with durationTime 2 at 60 fps, each frame adds about 0.0083, so the loop takes
        // about 120 frames. With zero duration and a positive delta time the step is infinite, and
        // the loop ends after one frame.
        while (tmp.color.a < 1f)
        {
            tmp.color = new Color(tmp.color.r, tmp.color.g, tmp.color.b, tmp.color.a + (Time.deltaTime / durationTime));
            yield return null;
        }
    }

    //sprite 서서히 나타나기
    public IEnumerator FadeIn(SpriteRenderer spriteRenderer, float durationTime)
    {
        spriteRenderer.gameObject.SetActive(true);
        // The object is activated and the renderer enabled on every call, so a hidden sprite can
        // be faded in directly.
        spriteRenderer.enabled = true;
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 0f);
        while (spriteRenderer.color.a < 1f)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, spriteRenderer.color.a + (Time.deltaTime / durationTime));
            yield return null;
        }
    }

    //스테이지1의 question 몽양 페이드인
    public IEnumerator FadeIn(UnityEngine.UI.Image img, float durationTime)
    {
        Debug.Log("FadeInImage");
        // Unlike the sprite version, the image is activated only if it is not already active and
        // enabled.
        if (!img.isActiveAndEnabled)
        {
            img.gameObject.SetActive(true);
            img.enabled = true;
        }
        img.color = new Color(img.color.r, img.color.g, img.color.b, 0f);
        while (img.color.a < 1f)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, img.color.a + (Time.deltaTime / durationTime));
            yield return null;
        }
    }

    public IEnumerator FadeIn(CanvasGroup canvasGroup, float durationTime)
    {
        canvasGroup.gameObject.SetActive(true);
         // The group is always restarted from fully transparent, even if it was partly visible.
         canvasGroup.alpha = 0f;
        while (canvasGroup.alpha < 1f)
        {
            canvasGroup.alpha += (Time.deltaTime / durationTime);
            yield return null;
        }
    }
    //스테이지1의 question 몽양 페이드인, 수정본         
    public IEnumerator FadeInByColor(UnityEngine.UI.Image img, float durationTime)
    {
        if (!img.isActiveAndEnabled)
        {
            img.gameObject.SetActive(true);
            img.enabled = true;
        }
        // RGB is set to black while alpha is kept. All three channels then brighten equally toward
        // white. The loop tests only red because the three channels move in step.
        img.color = new Color(0f, 0f, 0f, img.color.a);
        while (img.color.r < 1f)
        {
            img.color = new Color(img.color.r + (Time.deltaTime / durationTime), img.color.g + (Time.deltaTime / durationTime), img.color.b + (Time.deltaTime / durationTime), img.color.a);
            yield return null;
        }
    }

    //sprite 서서히 사라지기
    public IEnumerator FadeOut(SpriteRenderer spriteRenderer, float durationTime)
    {
        spriteRenderer.gameObject.SetActive(true);
        spriteRenderer.enabled = true;
        // Alpha is forced to 1 first, so the fade always starts from opaque. Afterwards the object
        // stays active and the renderer enabled, with alpha at or below 0.
        spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
        while (spriteRenderer.color.a > 0f)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, spriteRenderer.color.a - (Time.deltaTime / durationTime));
            yield return null;
        }
    }

    // stage1의 question 몽양 페이드아웃
    public IEnumerator FadeOut(UnityEngine.UI.Image img, float durationTime)
    {
        if (!img.isActiveAndEnabled)
        {
            img.gameObject.SetActive(true);
            img.enabled = true;
        }
        img.color = new Color(img.color.r, img.color.g, img.color.b, 1f);
        while (img.color.a > 0f)
        {
            img.color = new Color(img.color.r, img.color.g, img.color.b, img.color.a - (Time.deltaTime / durationTime));
            yield return null;
        }
    }

    public IEnumerator FadeOut(CanvasGroup canvasGroup, float durationTime)
    {
        // Unlike FadeIn, this never activates the GameObject. It only lowers alpha from 1.
        canvasGroup.alpha = 1f;
        while (canvasGroup.alpha > 0f)
        {
            canvasGroup.alpha -= (Time.deltaTime / durationTime);
            yield return null;
        }
    }
    // stage1의 question 몽양 페이드아웃, 수정본
    public IEnumerator FadeOutByColor(UnityEngine.UI.Image img, float durationTime)
    {
        if (!img.isActiveAndEnabled)
        {
            img.gameObject.SetActive(true);
            img.enabled = true;
        }
        // The reverse of FadeInByColor: RGB starts at white and darkens evenly toward black while
        // alpha is kept.
        img.color = new Color(1f, 1f, 1f, img.color.a);
        while (img.color.r > 0f)
        {            
            img.color = new Color(img.color.r - (Time.deltaTime / durationTime), img.color.g - (Time.deltaTime / durationTime), img.color.b - (Time.deltaTime / durationTime), img.color.a);
            yield return null;
        }
    }

    /// <summary>
    /// Static, so the caller must start it on some MonoBehaviour. The sequence is: a black filter
    /// over 1 s; once the screen is dark, the player's iso position is set to that of the IsoObject
    /// on canclePos; after 0.3 s a gray filter runs for 1 s. The whole sequence takes about 2.3 s.
    /// canclePos must carry an IsoObject component.
    /// </summary>
    public static IEnumerator ReturnPlayerToPos(Transform canclePos)
    {
        Debug.Log("ReturnPlayerToPos");
        uFrameKernel.EventAggregator.Publish(new CameraFilterCommand() { Color = Color.black, Duration = 1 });
        yield return new WaitForSeconds(1);
        MMTools.Player.IsoObject.Position = canclePos.GetComponent<IsoObject>().Position;
        yield return new WaitForSeconds(0.3f);
        uFrameKernel.EventAggregator.Publish(new CameraFilterCommand() { Color = Color.gray, Duration = 1 });
        yield return new WaitForSeconds(1);
    }

    public IEnumerator SynchronizeVariable(VariableSynchronizer sync)
    {
        // Switching to EveryFrame for one yielded frame gives the synchronizer one automatic
        // update. It then always ends in Manual, whatever the interval was before.
        sync.UpdateInterval = UpdateIntervalType.EveryFrame;
        yield return null;
        sync.UpdateInterval = UpdateIntervalType.Manual;
    }
}
