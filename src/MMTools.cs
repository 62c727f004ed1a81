using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using System;
using System.Threading;
using System.Globalization;
using System.Text;
using System.IO;
using Welravia;
using GameDataEditor;
using UnityEngine.EventSystems;

public static class MMTools
{
    // GameManagerView
    private static GameManagerViewModel _gameManager;
    public static GameManagerViewModel GameManager
    {
        get{
            if(_gameManager == null){
                GameObject gm = GameObject.FindWithTag("GameManager");
                if(gm == null){
                    Debug.LogError("could not find tag GameManager");
                }else{
                    GameManagerView gameManagerView = gm.GetComponent<GameManagerView>();
                    if( gameManagerView == null ){
                        Debug.LogError("could not find gameManagerView");
                    }
                    _gameManager = gameManagerView.GameManager;
                }
            }
            return _gameManager;
        }
    }

    private static BasePlayerView _player;
    public static BasePlayerView Player{
        get{
            if(_player == null){
                GameObject player = GameObject.FindWithTag("Player");
                if(player == null){
                    Debug.LogError("could not find tag player");
                }else{
                    _player = player.GetComponent<BasePlayerView>();
                    if(_player == null){
                        Debug.LogError("could not find ozBasePlayerView Component");
                    }
                }
            }
            return _player;
        }
    }

    // 다이얼로그 UI
    private static MMDialogueUI _mmDialogueUI;
    public static MMDialogueUI MMDialogueUI{
        get{
            if(_mmDialogueUI == null){
                _mmDialogueUI = UnityEngine.GameObject.FindObjectOfType<MMDialogueUI>();
                if(_mmDialogueUI == null){
                    Debug.LogError("Could not find MMDialogueUI type object");
                }
            }
            return _mmDialogueUI;
        }
    }

    #region String Tools

    /// <summary>
    /// String형 데이터를 Enum으로 반환
    /// </summary>
    /// <returns>The string to enum.</returns>
    /// <param name="value">Value.</param>
    public static T ConvertStringToEnum<T> (this string value)
    {
        if (string.IsNullOrEmpty (value)) {
            Debug.LogError ("value is null or empty : " + value);
        }
        return (T)Enum.Parse (typeof(T), value);
    }

    public static string ToTitleCase(string str)
    {
        CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
        TextInfo textInfo = cultureInfo.TextInfo;
        return textInfo.ToTitleCase(str);
    }

    public static string ReplaceFirstOccurrence ( string Source,  string Find,  string Replace )
    {
        int Place = Source.IndexOf(Find);
        string result = Source.Remove(Place, Find.Length).Insert(Place, Replace);
        return result;
    }

    public static string ReplaceLastOccurrence ( string Source,  string Find,  string Replace )
    {
        int Place = Source.LastIndexOf(Find);
        string result = Source.Remove(Place, Find.Length).Insert(Place, Replace);
        return result;
    }
    #endregion

    /// <summary>
    /// 컴포넌트 복사하여 destination 오브젝트에 붙여넣기 
    /// </summary>
    /// <returns>The component.</returns>
    /// <param name="original">Original.</param>
    /// <param name="destination">Destination.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T CopyComponent<T>(T original, GameObject destination) where T : Component
    {
        System.Type type = original.GetType();
        Component copy = destination.AddComponent(type);
        // Copied fields can be restricted with BindingFlags
        System.Reflection.FieldInfo[] fields = type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance); 
        System.Reflection.FieldInfo field;
        foreach (System.Reflection.FieldInfo tmp in fields)
        {
            field = tmp;
            Debug.Log("field : " + field.Name);
            field.SetValue(copy, field.GetValue(original));
        }
        return copy as T;
    }

    public static bool IsNullOrEmptyOrNil(this string str){
        if(string.IsNullOrEmpty(str) || string.Equals(str, "nil")){
            return true;
        }
        return false;
    }

    /// <summary>
    /// hex string을 Color 값으로 반환한다.
    /// </summary>
    /// <returns>The color RGBA.</returns>
    /// <param name="hex">Hex.</param>
    public static Color HexToColorRGBA(string hex)
    {
        if(hex == null || hex == string.Empty || hex == " "){
            return Color.clear;
        }
        try{
            byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
            byte a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
            return new Color32(r,g,b,a);
        }catch (Exception e){
            Debug.LogErrorFormat("Hex string convert Exception : {0} / from : {1}", e.ToString(), hex);
            return Color.clear;
        }
    }

    public static bool IsStringBoolean(string str){
        if(string.Equals(str, "true", StringComparison.OrdinalIgnoreCase) || string.Equals(str, "false", StringComparison.OrdinalIgnoreCase)){
            return true;
        }else{
            return false;
        }
    }

    public static bool StringToBoolean(string str){
        if(string.Equals(str, "true", StringComparison.OrdinalIgnoreCase)){
            return true;
        }else if(string.Equals(str, "false", StringComparison.OrdinalIgnoreCase)){
            return false;
        }else{
            Debug.LogErrorFormat("{0} is not 'true' or 'false'. plz check again.", str);
        }
        return false;
    }

    public static List<bool> StringToListBoolean(string str, char seperator){
        List<bool> boolList = new List<bool>();
        string[] split = str.Split(seperator);
        for(int i=0; i<split.Length; i++){
            if(string.IsNullOrEmpty(split[i])){
                continue;
            }
            boolList.Add(MMTools.StringToBoolean(split[i]));
        }
        return boolList;
    }

    public static string ListBooleanToString(List<bool> boolList){
        string result = boolList[0].ToString();
        for(int i=1; i<boolList.Count; i++){
            result = string.Format("{0},{1}", result, boolList[i]);
        }
        return result;
    }

    /// <summary>
    /// position에 해당하는 위치가 UI 인지 체크한다.
    /// </summary>
    /// <returns><c>true</c>, if screen position over U was ised, <c>false</c> otherwise.</returns>
    /// <param name="position">Position.</param>
    public static bool IsScreenPositionOverUI(Vector2 position)
    {
        EventSystem eventSystem = EventSystem.current;
        if(eventSystem != null){
            var uiRayHits = new List<RaycastResult>();
            PointerEventData data = new PointerEventData(eventSystem);
            data.position = position;
            eventSystem.RaycastAll(data, uiRayHits);
            if(uiRayHits.Count > 0){
                //상호작용 할 UI 레이어일 시 true
                return true;
            }
            return false;
        }else{
            return false;
        }
    }

    #region File Control
    public static void SaveTextToFile(string filePath, string fileName, string data){
        Debug.Log("[SaveTextToFile]");
        Debug.LogFormat("filePath : {0}, fileName : {1}, data : {2}", filePath, fileName, data);
        string directoryPath = GetPathForDocumentsFile(filePath);
        DirectoryInfo di = new DirectoryInfo(directoryPath);
        if(!di.Exists){
            Debug.LogFormat("this file {0} does not exists", filePath+fileName);
            di.Create();
        }
        var fs = new FileStream(GetPathForDocumentsFile(filePath+fileName), FileMode.Create);
        var sw = new StreamWriter(fs);
        sw.Write(data);
        sw.Close();
    }
    public static void LoadTextFromFile(string filePath, string fileName, out string result){
        Debug.Log("[LoadTextFromFile]");
        if (!File.Exists(GetPathForDocumentsFile(filePath+fileName))){
            Debug.LogWarning("File doesn't exist. filepath : " + filePath+fileName);
            result = null;
            return;
        }
        result = null;
        var fs = new FileStream(GetPathForDocumentsFile(filePath+fileName), FileMode.Open);
        var sr = new StreamReader(fs);        
        result = sr.ReadToEnd();
        sr.Close();
    }

    public static bool IsFileExist(string filePath, string fileName){
        if (File.Exists(GetPathForDocumentsFile(filePath+fileName))){
            return true;
        }else{
            return false;
        }
    }
    public static bool IsSaveFileNonExistantOrEmpty(string filePath, string fileName){
        FileInfo info = new FileInfo(GetPathForDocumentsFile(filePath+fileName));
        if(!info.Exists || info.Length == 0){
            return true;
        }else{
            return false;
        }
    }

    public static string GetPathForDocumentsFile (string filename)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {   
            //ios 는 dataPath에 파일을 쓸수없으므로 .. 이것을 사용해야한다.. 그래서 추가 함수!!
            var path = new StringBuilder(Application.persistentDataPath);
            return path.Append(filename).ToString();
        }
        else if(Application.platform == RuntimePlatform.Android){
            var path = new StringBuilder(Application.persistentDataPath);
            return path.Append(filename).ToString();
        }
        else{
            var path = new StringBuilder(Application.dataPath);
            return path.Append(filename).ToString();
        }
    }

    #endregion

    #region Dialogue Control
    public static GameObject CreateObject(ObjectType objType, string objName, ObjectType posType, string posName, bool isFadeIn, ObjectDirection direction)
    {
        return CreateObject(objType, objName, GetIsoPosition(posType, posName), isFadeIn, direction);
    }

    public static GameObject CreateObject(ObjectType objType, string objName, Vector3 objPos, bool isFadeIn, ObjectDirection direction)
    {
        Debug.Log("[CreateObject]");
        GameObject createdObj = null;
        switch(objType){
            case ObjectType.Character:
                {
                    createdObj =  CreateCharacter(objName, objPos, GetObjectParent(objType), isFadeIn, direction);
                    break;
                }
            case ObjectType.Item:
                {
                    createdObj = CreateItem(objType, objName, objPos, GetObjectParent(objType), isFadeIn, (int)direction);
                    break;
                }

            case ObjectType.Setting:
                {
                    createdObj = CreateSetting(objType, objName, objPos, GetObjectParent(objType), isFadeIn, (int)direction);
                    break;
                }
            default:
                {
                    Debug.LogError("Should not occur!!. objType is not valid");
                    break;
                }
        }
        return createdObj;
    }

    public static GameObject GetObject(ObjectType objType, string objName)
    {
        Debug.Log("[GetObject]");
        Debug.LogFormat("objType : {0}, objName : {1}", objType, objName);
        GameObject result = null;
        if(objType == ObjectType.None){
            objType = GetObjectType(objName);
        }
        GameObject go = null;
        switch (objType)
        {
            case ObjectType.Character:
                {
                    if(string.Equals("Player", objName) || string.Equals(DialogueLua.GetActorField("Player", "CharacterType").AsString, objName)){
                        objName = "Player";
                    }
                    result = GameManager.CharacterCollection.FirstOrDefault(obj=>string.Equals(obj.name, objName));
                    break;
                }
            case ObjectType.Item:
                {
                    result = GameManager.ItemCollection.FirstOrDefault(obj => string.Equals(obj.name, objName));
                    break;
                }
            case ObjectType.Portal:
                {
                    result = GameManager.PortalCollection.FirstOrDefault(obj => string.Equals(obj.name, objName));
                    break;
                }
            case ObjectType.Dummy:
            case ObjectType.Setting:
            case ObjectType.Tile:
            case ObjectType.Position:
            case ObjectType.Minigame:
            case ObjectType.Position_Entrance:
            case ObjectType.Position_QuestCancel:
            case ObjectType.Trigger:
            case ObjectType.Tutorial:
                {
                    go = GameObject.Find(GetObjectParentPath(objType));
                    Transform child = (go != null) ? go.transform.Find(objName) : null;
                    result = (child != null) ? child.gameObject : null;
                    break;
                }
        }
        if(result == null){
            Debug.Log("could not be found object : " + objName);
        }
        return result;
    }

    public static ObjectType GetObjectType(string objName){
        Debug.Log("[GetObjectType] " + objName);
        //1. Actor 에서 ObjType 을 가져오기
        Actor actor = DialogueManager.MasterDatabase.GetActor(objName);
        if(actor != null){
            ObjectType objectType = ConvertStringToEnum<ObjectType>(actor.AssignedField("ObjectType").value);
            Debug.Log("objectType : " + objectType);
            return objectType;
        }else{ //2. Actor에서 가져오지 못할시 Scene에서 게임오브젝트 이름 가지고 부모 폴더명으로 찾기
            Transform tr = null;
            GameObject go = null;
            go = GameObject.Find("_GameSceneRoot/Field/Characters/");
            tr = (go != null) ? go.transform.Find(objName) : null;
            if(tr != null){
                return ObjectType.Character;
            }
            go = GameObject.Find("_GameSceneRoot/Field/Items/");
            tr = (go != null) ? go.transform.Find(objName) : null;
            if(tr != null){
                return ObjectType.Item;
            }
            go = GameObject.Find("_GameSceneRoot/Field/Settings/");
            tr = (go != null) ? go.transform.Find(objName) : null;
            if(tr != null){
                return ObjectType.Setting;
            }
            go = GameObject.Find("_GameSceneRoot/Field/Positions/");
            tr = (go != null) ? go.transform.Find(objName) : null;
            if(tr != null){
                return ObjectType.Position;
            }
            go = GameObject.Find("_GameSceneRoot/Field/Positions/Entrances/");
            tr = (go != null) ? go.transform.Find(objName) : null;
            if(tr != null){
                return ObjectType.Position_Entrance;
            }
            go = GameObject.Find("_GameSceneRoot/Field/Positions/QuestCancels/");
            tr = (go != null) ? go.transform.Find(objName) : null;
            if(tr != null){
                return ObjectType.Position_QuestCancel;
            }
            go = GameObject.Find("_GameSceneRoot/Field/Triggers/");
            tr = (go != null) ? go.transform.Find(objName) : null;
            if(tr != null){
                return ObjectType.Trigger;
            }
            go = GameObject.Find("_GameSceneRoot/Field/Tiles/");
            tr = (go != null) ? go.transform.Find(objName) : null;
            if(tr != null){
                return ObjectType.Tile;
            }
            if(tr == null){
                Debug.LogError("Could not find object : " + objName);
            }
        }
        //3. 그래도 못찾으면 None~!
        return ObjectType.None;
    }

    public static ObjectType GetObjectType(GameObject goObj)
    {
        string parentFolder = goObj.transform.parent.name;
        switch(parentFolder){
            case "Characters":
                {
                    return ObjectType.Character;
                }
            case "Items":
                {
                    return ObjectType.Item;
                }
            case "Settings":
                {
                    return ObjectType.Setting;
                }
            case "Positions":
                {
                    return ObjectType.Position;
                }
            case "Tiles":
                {
                    return ObjectType.Tile;
                }
            case "Triggers":
                {
                    return ObjectType.Trigger;
                }
            default:
                {
                    return ObjectType.None;
                }
        }
    }

    public static Vector3 GetIsoPosition(ObjectType posType, string posName)
    {
        Vector3 result = Vector3.zero;
        try{
            result = GetObject(posType, posName).GetComponent<IsoObject>().Position;
        }catch(Exception e){
            Debug.LogErrorFormat("error : {0}, PosType : {1}, PosName : {2}", e.Message, posType, posName);
        }
        return result;
    }

    public static void SwapCharacter(GameObject goChar1, GameObject goChar2){
        Debug.Log("SwapCharacter]");
        Debug.LogFormat("char1 : {0}, char2 : {1}", goChar1.name, goChar2.name);
        BaseCharacterView char1 = goChar1.GetComponent<BaseCharacterView>();
        BaseCharacterView char2 = goChar2.GetComponent<BaseCharacterView>();
        SwapCharacterInfo charInfo1 = new SwapCharacterInfo(char1);
        SwapCharacterInfo charInfo2 = new SwapCharacterInfo(char2);
        //swap
        char1.SwapCharacter(charInfo2);
        char2.SwapCharacter(charInfo1);
    }

    public static bool IsPlayer(string charName){
        string playerName = DialogueLua.GetActorField("Player", "CharacterType").AsString;
        return string.Equals(charName, playerName);
    }

    public static bool DidSeeFirstEnding(){
        Debug.Log("[DidSeeFirstEnding]");
        var saveData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_SaveDataData>(GDEItemKeys.Game_SaveData_SaveData);
        int endingCount = saveData.endingCount;
        Debug.Log("endingCount : " + endingCount);
        return endingCount > 0;
    }
    public static bool DidNotSeeFirstEnding(){
        var saveData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_SaveDataData>(GDEItemKeys.Game_SaveData_SaveData);
        int endingCount = saveData.endingCount;
        Debug.Log("endingCount : " + endingCount);
        return endingCount == 0;
    }

    public static bool DidSeeSecondEnding(){
        Debug.Log("[DidSeeSecondEnding]");
        var saveData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_SaveDataData>(GDEItemKeys.Game_SaveData_SaveData);
        int endingCount = saveData.endingCount;
        Debug.Log("endingCount : " + endingCount);
        return endingCount > 1;
    }
    
    public static string GetGameVersion(){
        TextAsset ta = Resources.Load<TextAsset>("Version");
        return ta.text;
    }

    public static int GetEndingCount(){
        return AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_SaveDataData>(GDEItemKeys.Game_SaveData_SaveData).endingCount;
    }

    /// <summary>
    /// Compares dotted version numbers part by part ("1.3.10" is above "1.3.9"); a missing part counts
    /// as 0. Returns 1, 0 or -1 as version1 is above, equal to or below version2.
    /// </summary>
    public static int CompareVersion(string version1, string version2){
        string[] parts1 = version1.Split('.');
        string[] parts2 = version2.Split('.');
        for(int i=0; i<Math.Max(parts1.Length, parts2.Length); i++){
            int part1 = i < parts1.Length ? int.Parse(parts1[i]) : 0;
            int part2 = i < parts2.Length ? int.Parse(parts2[i]) : 0;
            if(part1 != part2){
                return part1 > part2 ? 1 : -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Records the running game version in the user's GDE info. When it is newer than the recorded one,
    /// the recorded one becomes prevVersion and the player may be asked to rate the app again.
    /// </summary>
    public static void CheckAndUpdateVersion(){
        GDEUser_InfoData userInfo = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_InfoData>(GDEItemKeys.User_Info_User);
        string sourceVersion = GetGameVersion();
        if(!string.IsNullOrEmpty(userInfo.version) && CompareVersion(sourceVersion, userInfo.version) > 0){
            Debug.LogFormat("version changed {0} -> {1}", userInfo.version, sourceVersion);
            userInfo.prevVersion = userInfo.version;
            userInfo.didRateApp = false;
        }
        userInfo.version = sourceVersion;
        GDEDataManager.Save();
    }

    /// <summary>Opens the game's store page and remembers that the player went there.</summary>
    public static void GoToRateApp(){
        Application.OpenURL("market://details?id=" + Application.identifier);
        AutoSingletonManager<GDEHelper>.Instance.GetData<GDEUser_InfoData>(GDEItemKeys.User_Info_User).didRateApp = true;
        GDEDataManager.Save();
    }

    public static bool IsInternetConnected(){
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>The time left of a period of periodMinute minutes that began at startDateTime; zero once it is over.</summary>
    public static TimeSpan GetTimeRemainingTimespan(DateTime startDateTime, double periodMinute){
        TimeSpan remaining = startDateTime.AddMinutes(periodMinute) - DateTime.Now;
        return remaining > TimeSpan.Zero ? remaining : TimeSpan.Zero;
    }

    public static bool IsCharacterInField(string characterName){
        bool result = false;
        if(GameManager.CharacterCollection.Count > 0){
            result = GameManager.CharacterCollection.FirstOrDefault(obj=>string.Equals(characterName, obj.name)) != null;
        }
        return result;
    }

    public static bool IsOnQuest(){
        return GameManager.EventManager.QuestManager.IsOnQuest;
    }

    #endregion
    #region Private

    private static Transform GetObjectParent(ObjectType objType)
    {
        Transform parent = GameObject.Find(GetObjectParentPath(objType)).transform;
        if(parent == null){
            Debug.LogError("Could not find parent : " + GetObjectParentPath(objType));
        }
        return parent;
    }

    private static string GetObjectParentPath(ObjectType type){
        switch (type)
        {
            case ObjectType.Character:
            case ObjectType.Dummy:
                return "_GameSceneRoot/Field/Characters";
            case ObjectType.Item:
                return "_GameSceneRoot/Field/Items";
            case ObjectType.Position:
                return "_GameSceneRoot/Field/Positions";
            case ObjectType.Position_Entrance:
                return "_GameSceneRoot/Field/Positions/Entrances";
            case ObjectType.Position_QuestCancel:
                return "_GameSceneRoot/Field/Positions/QuestCancels";
            case ObjectType.Setting:
                return "_GameSceneRoot/Field/Settings";
            case ObjectType.Trigger:
                return "_GameSceneRoot/Field/Triggers";
            case ObjectType.Tile:
                return "_GameSceneRoot/Field/Tiles";
            case ObjectType.Tutorial:
                return "_GameSceneRoot/Field/Tutorials";
            case ObjectType.Minigame:
                return "_GameSceneRoot/Field/Minigame";
            default:
                return null;
        }
    }

    private static string GetObjectPrefabPath(ObjectType type){
        switch(type){
            case ObjectType.Character:
                return "Prefabs/Characters/Bodies/";
            case ObjectType.Item:
                return "Prefabs/Items/";
            case ObjectType.Setting:
                return "Prefabs/Settings/";
            case ObjectType.Position:
            case ObjectType.Position_Entrance:
            case ObjectType.Position_QuestCancel:
            case ObjectType.Trigger:
            default:
                Debug.LogError("Should not occur!!");
                return null;
            case ObjectType.Tile:
                return "Prefabs/Tiles/";
            case ObjectType.Tutorial:
                return "Prefabs/Tutorials/";
        }
    }

    private static GameObject CreateCharacter(string objName, Vector3 objPos, Transform parent, bool isFadeIn, ObjectDirection direction = ObjectDirection.LeftDown)
    {   
        Debug.Log("CreateCharacter");
        Debug.LogFormat("objName : {0}, parent : {1}, isFadeIn : {2}, directionIndex : {3}", objName, parent.name, isFadeIn, direction);
        GameObject obj = null;

        //player의 경우 다이얼로그에서 "Player"로 들어온다. 이걸 실제 캐릭터네임으로 바꿔줘야 한다.!!!!!!!!
        string characterName = (string.Equals(objName, "Player")) ? DialogueLua.GetActorField("Player", "CharacterType").AsString : objName;
        ObjectStatus status = (DialogueManager.MasterDatabase.GetActor(characterName) == null) ? ObjectStatus.Active : ConvertStringToEnum<ObjectStatus>(DialogueLua.GetActorField(characterName, "Status").AsString);
        string statusKey = string.Format("{0}_{1}", characterName, (int)status - 1);
        GDEGame_ObjectStatusDataData statusData = AutoSingletonManager<GDEHelper>.Instance.GetData<GDEGame_ObjectStatusDataData>(statusKey);
        string bodyType = statusData.bodyType;
 
        if(string.Equals(DialogueLua.GetActorField("Player", "CharacterType").AsString, objName)){
            objName = "Player";
        }
		obj = InstantiateCharacter(objName, characterName, bodyType);

        Debug.Log("character Name : " + objName);
        //캐릭터 이름 세팅
        obj.name = objName;
        //캐릭터 부모 지정하기
        obj.transform.SetParent(parent, false);            
        //캐릭터 위치 지정
        //ISO POSITION
        obj.GetComponent<IsoObject>().Position = objPos;

        Debug.Log("statusKey : " + statusKey);
        BaseCharacterView view = obj.GetComponent<BaseCharacterView>();
        view.SetupCharacter(statusKey);
        view.characterAutoAction.SetAnimIndex((int)direction);
        view.SetVisible(!isFadeIn);
        obj.SetActive(!isFadeIn);
        Debug.Log("CreateCharacter End");
        if(!GameManager.CharacterCollection.Contains(obj)){
            GameManager.CharacterCollection.Add(obj);
        }
        return obj;
    }

    /**
     * @brief 다이얼로그에서 ObjectType이 아이템일때 아이템 생성해주는 함수 
     * 
     * @param objName objectPrefab 이름 
     * @param objPos iso position 위치 
     * @method CreateItem
     */
    private static GameObject CreateItem(ObjectType objType, string objName, Vector3 objPos, Transform parent, bool isFadeIn, int directionIndex)
    {
        Debug.Log("[CreateItem]");
        Debug.LogFormat("objName : {0}, posType : {1}, posName : {2}, isFadeIn : {3}", objName, objPos, parent.name, isFadeIn);

        GameObject objPrefab = AutoSingletonManager<ResourceManager>.Instance.Load<GameObject>(GetObjectPrefabPath(objType), objName, ResourceManager.CacheLifeTime.None);
        if(objPrefab == null){ //not existing
            Debug.LogError("Could not find itemPrefab : " + objName);
            return null;
        }
		GameObject obj = GameObject.Instantiate(objPrefab);
        BaseItemView item = obj.GetComponent<BaseItemView>();

        item.name = objPrefab.name;
        item.transform.SetParent(parent, false);

        //ISO
        item.isoObject.Position = objPos;
        //visibility
        item.SetVisible(!isFadeIn);
        item.gameObject.SetActive(true);

        if (directionIndex > (int)ObjectDirection.RightDown)
        {
            item.Flip();
        }

        if(!GameManager.ItemCollection.Contains(obj)){
            GameManager.ItemCollection.Add(obj);
        }
        return obj;
	}

     /**
     * @brief 다이얼로그에서 ObjectType이 Setting일때 Setting 생성해주는 함수 
     * 
     * @param objName objectPrefab 이름 
     * @param objPos iso position 위치 
     * @method CreateSetting
     */
    private static GameObject CreateSetting(ObjectType objType, string objName, Vector3 objPos, Transform parent, bool isFadeIn, int directionIndex)
    {
        Debug.Log("[CreateSetting]");
        Debug.LogFormat("objName : {0}, posType : {1}, posName : {2}, isFadeIn : {3}", objName, objPos, parent.name, isFadeIn);

        GameObject objPrefab = AutoSingletonManager<ResourceManager>.Instance.Load<GameObject>(GetObjectPrefabPath(objType), objName, ResourceManager.CacheLifeTime.None);
        if(objPrefab == null){ //not existing
            Debug.LogError("Could not find settingPrefab : " + objName);
            return null;
        }
		GameObject obj = GameObject.Instantiate(objPrefab);
        obj.name = objPrefab.name;
        obj.transform.SetParent(parent, false);
        //ISO
        obj.GetComponent<IsoObject>().Position = objPos;

        if(directionIndex > (int)ObjectDirection.RightDown){
            //x 값 * -1 해주어 좌우 반전 시킨다.
            Vector3 scale = obj.transform.localScale;
            scale.x *= -1;
            obj.transform.localScale = scale;
        }
        obj.SetActive(true);
        return obj;        
    }

    private static GameObject InstantiateCharacter(string objName, string characterName, string bodyType){
        Debug.Log("[InstantiateCharacter]");
        Debug.LogFormat("objName : {0}, characterName : {1}, bodyType : {2}", objName, characterName, bodyType);
        GameObject obj = null;
        
        if(string.Equals(objName, "Player")){ //player인 경우
            //우선 pooling 에 있는지 check
            obj = ObjectPoolingManager.Instance.GetObject("Player", "Player");

            if(obj == null){
                Debug.Log("Could not find player in objectpool");
                obj = GameObject.Instantiate(AutoSingletonManager<ResourceManager>.Instance.Load<GameObject>("Prefabs/Characters/Parents/","Player", ResourceManager.CacheLifeTime.None));
            }
        }else{ //npc인 경우
            obj = ObjectPoolingManager.Instance.GetObject(bodyType, characterName);
        
            if(obj == null){ //pooling 되어있지 않다면..!,  parent를 불러와서 생성...
                //bodyType으로도 찾지 못했다면 NPC 파인드..
                obj = ObjectPoolingManager.Instance.GetObject("NPC", characterName);
                if(obj == null){
                    obj = GameObject.Instantiate(AutoSingletonManager<ResourceManager>.Instance.Load<GameObject>("Prefabs/Characters/Parents/", "NPC", ResourceManager.CacheLifeTime.Game));
                }
            }
        }
        return obj;
    }

#endregion
}
