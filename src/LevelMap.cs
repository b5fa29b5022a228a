/*
 * Builds the scrolling level-select map. Init stacks pillar sprites until their nodes can hold
 * every level and sizes a collider and the decoration bounds from the stack height. It then
 * scatters floating decorations and puts one LevelBubble on each node, up to levelsCount. After a
 * few frames the camera tweens to the latest level, and each Update activates only the bubbles
 * near the camera's vertical range. The level count comes from LevelDataDownloader, and the stars
 * come from UiMqnger.data.pointstars, whose length decides the current level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LevelMap : MonoBehaviour {

    private static LevelMap instance;

    [SerializeField]
    GameObject backGround;

    [SerializeField]
    private GameObject[] middleGrounds;
    [SerializeField]
    GameObject pillarBottom;
    [SerializeField]
    GameObject[] pillarLoops;
    [SerializeField]
    GameObject containerPillars;

    [SerializeField]
    GameObject[] flotages;
    [SerializeField]
    GameObject containerFlotages;

    [SerializeField]
    GameObject levelBubble;
    [SerializeField]
    GameObject containerBubbles;
    [SerializeField]
    GameObject locker;

    [SerializeField]
    GameObject mainCamera;
    [SerializeField]
    GameObject bubbleWave;

    [SerializeField]
    UIWidget dragBounds;

    [SerializeField]
    int levelsCount;
    [SerializeField]
    int flotagesCount;

    GameObject[] pillars;
    Rect flotageBound;

    GameObject[] bubbles;
    float safeDistance;

    bool isUpdateBegin = false;

    public static LevelMap Instance { get { return instance; } }
    public int LevelsCount { get { return levelsCount; } }


    List<LevelBubble> levelBubbles = new List<LevelBubble>();

    void Awake(){
        instance = this;
        // The static count is copied once, so a download that finishes after this Awake does not
        // change the map.
        levelsCount = LevelDataDownloader.levelCount;
    }

    void Start () {
        Init();
        if (ContainerWidgets.isReturnFromPoint){
            // Returning from a level reopens that level's bubble.
            StartCoroutine(AutoPickLevel());
        }
    }

    IEnumerator AutoPickLevel(){
        // Waits five frames before clicking the bubble, the same delay MoveCameraToCurrent uses.
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        levelBubbles[CheckpointManger.curryPoint].OnClick();
        ContainerWidgets.isReturnFromPoint = false;
    }
	
	void Update(){

        if (!isUpdateBegin)
            FirstUpdate();
        UpdateBubblesVisiblity();
    }

    public void Init(){
        float bubbleRadium = levelBubble.GetComponent<LevelBubble>().bubble.width / 2;
        float moveRadium = levelBubble.GetComponent<LevelBubble>().moveRadius;
        // A bubble counts as near the screen within its half-width plus its move radius.
        // UpdateBubblesVisiblity adds this margin to both edges.
        safeDistance = bubbleRadium + moveRadium;
        // The order matters. ResetPillarsCollider needs the pillars and sets flotageBound, which
        // CreateFLotages uses, and CreateBubbles walks the pillars' nodes.
        CreatePillars();
        ResetPillarsCollider();
        CreateFLotages();
        CreateBubbles();
    }

    private void FirstUpdate(){
        StartCoroutine(MoveCameraToCurrent());
        isUpdateBegin = true;
    }

    private void CreatePillars(){
        List<GameObject> pillarList = new List<GameObject>();
        pillarList.Add(pillarBottom);
        int topIndex = 0;
        // Random loop pillars are added while pillarList.NodesCount() stays below levelsCount
        // minus the last prefab's node count. This leaves room for that final pillar to finish the
        // column.
        while (pillarList.NodesCount() < levelsCount - pillarLoops[pillarLoops.Length - 1].GetComponent<LevelPillar>().NodesCount){
            GameObject addPillar = Instantiate(pillarLoops.RandomOne()) as GameObject;
            pillarList.Add(addPillar);
            addPillar.transform.parent = containerPillars.transform;
            // Each pillar sits at the contact point of the one below it. Its depth rises with its
            // index, so upper pillars draw over lower ones.
            addPillar.transform.position = pillarList[topIndex].LevelPillar().ContactPoint.position;
            addPillar.transform.localScale = Vector3.one;
            addPillar.GetComponent<UITexture>().depth += topIndex + 1;
            addPillar.SetActive(true);
            topIndex++;
        }

        GameObject lastPiller = Instantiate(pillarLoops[pillarLoops.Length - 1]) as GameObject;
        pillarList.Add(lastPiller);
        lastPiller.transform.parent = containerPillars.transform;
        lastPiller.transform.position = pillarList[topIndex].LevelPillar().ContactPoint.position;
        lastPiller.transform.localScale = Vector3.one;
        lastPiller.GetComponent<UITexture>().depth += topIndex + 1;
        lastPiller.SetActive(true);
        topIndex++;

        // One more copy of the last prefab is placed on top but not added to pillarList. So it
        // carries no bubbles and is left out of the collider height.
        GameObject addMore = Instantiate(pillarLoops[pillarLoops.Length - 1]) as GameObject;
        addMore.transform.parent = containerPillars.transform;
        addMore.transform.position = pillarList[topIndex].LevelPillar().ContactPoint.position;
        addMore.transform.localScale = Vector3.one;
        addMore.GetComponent<UITexture>().depth += topIndex + 1;
        addMore.SetActive(true);
        
        pillars = pillarList.ToArray();
    }

    private void CreateFLotages(){
        for (int i = 0; i < flotagesCount;i++){
            GameObject flotage = Instantiate(flotages.RandomOne()) as GameObject;
            flotage.transform.parent = containerFlotages.transform;
            flotage.transform.localPosition = flotageBound.RandomPoint();

            // One random scale drives size, opacity and speedPower together. A scale of 0.5 gives
            // localScale 0.25, alpha 0.8 and speedPower 0.625; larger values give bigger, more
            // opaque pieces with lower speedPower.
            float scaleValue = Random.Range(0.2f, 0.7f);
            flotage.transform.localScale = Vector3.one * scaleValue/2;

            UISprite sprite = flotage.GetComponent<UISprite>();
            sprite.alpha = scaleValue + 0.3f;

            MoveFollow follow = flotage.GetComponent<MoveFollow>();
            follow.speedPower = (1 - scaleValue) * 1.25f;

            flotage.GetComponent<Flotage>().rect = flotageBound;
            flotage.SetActive(true);
        }
    }

    private void CreateBubbles(){
        int level = 0;
        List<GameObject> bubbleList = new List<GameObject>();
        foreach (GameObject pillar in pillars){
            foreach (Transform t in pillar.LevelPillar().Nodes){
                GameObject bubbleObj = Instantiate(levelBubble) as GameObject;
                bubbleObj.transform.parent = containerBubbles.transform;
                bubbleObj.transform.position = t.position;
                bubbleObj.transform.localScale = Vector3.one;
                LevelBubble lb = bubbleObj.GetComponent<LevelBubble>();
                levelBubbles.Add(lb);
                lb.Level = level;
                try{
                    // Levels past the end of pointstars throw here and get 0 stars.
                    lb.StarCount = UiMqnger.data.pointstars[level];
                }
                catch (System.Exception){
                    lb.StarCount = 0;
                }
                lb.ResetBubble();
                bubbleList.Add(bubbleObj);
                level++;
                // Bubbles stop at levelsCount even if the pillars have spare nodes. The check runs
                // in both loops so that the outer loop ends too.
                if (level == levelsCount)
                    break;
            }
            if (level == levelsCount)
                break;
        }
        bubbles = bubbleList.ToArray();

        locker.transform.localPosition = new Vector3(0, bubbles[bubbles.Length - 1].transform.localPosition.y + 64 - Screen.height / 2, 0);
        // The wave goes on the bubble at index pointstars.Count, the first level without a star
        // entry, or on the last bubble when every level has one.
        bubbleWave.transform.parent = UiMqnger.data.pointstars.Count == levelsCount ? bubbles[UiMqnger.data.pointstars.Count - 1].transform : bubbles[UiMqnger.data.pointstars.Count].transform;
        bubbleWave.transform.localPosition = Vector3.one;

        dragBounds.width = Screen.width;
        // The drag area reaches 256 units above the top bubble.
        dragBounds.height = (int)bubbles[bubbles.Length - 1].transform.localPosition.y + 256;
    }

    private void ResetPillarsCollider(){
        float height = 0;
        for (int i = 0; i < pillars.Length; i++){
            // The height sums each pillar's contact-point offset, but uses the full texture height
            // for the top pillar in the list.
            height += i == pillars.Length - 1 ? pillars[i].GetComponent<UITexture>().height : pillars[i].LevelPillar().ContactPoint.localPosition.y;
        }
        BoxCollider bc = pillarBottom.GetComponent<BoxCollider>();
        bc.size = new Vector3(Screen.width, height, 0);
        // Centring at half the height makes the collider span from 0 up to the stack height.
        bc.center = new Vector3(0, height / 2, 0);

        MoveFollow mf = backGround.GetComponent<MoveFollow>();
        // The background's speedPower is the share of the column it does not cover. A 2000-high
        // background on an 8000-high column gets 0.75.
        mf.speedPower = 1 - backGround.GetComponent<UITexture>().height / height;
        flotageBound = new Rect(-Screen.width / 2, 0, Screen.width, height);
    }

    private void UpdateBubblesVisiblity(){
        // A bubble stays active from safeDistance below the camera's y to safeDistance above the
        // camera's y plus the screen height.
        foreach (GameObject bubble in bubbles)
            bubble.SetActive(bubble.transform.localPosition.y >= mainCamera.transform.localPosition.y - safeDistance
                        && bubble.transform.localPosition.y <= mainCamera.transform.localPosition.y + safeDistance + Screen.height);
    }

    IEnumerator MoveCameraToCurrent(){
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        yield return 0;
        int nowLevel = 0;
        // With no saved stars the current level is 0; otherwise it is the last level with a star
        // entry.
        if (UiMqnger.data == null || UiMqnger.data.pointstars == null || UiMqnger.data.pointstars.Count == 0)
            nowLevel = 0; 
        else
            nowLevel = UiMqnger.data.pointstars.Count - 1;
        float _currentBubbleY = bubbles[nowLevel].transform.localPosition.y;
        float _lastBubbleY = bubbles[levelsCount - 1].transform.localPosition.y;
        float _cameraY = UiMqnger.data.pointstars.Count < levelsCount ? _currentBubbleY : _lastBubbleY;
        // Subtracting half the screen centres the bubble, and the clamp keeps the camera between 0
        // and 256 above the top screenful. For example, with screen height 1280, bubble y 3000 and
        // top bubble y 9000: 3000 − 640 = 2360, which lies inside 0 to 9000 − 1280 + 256 = 7976.
        _cameraY = Mathf.Clamp(_cameraY - Screen.height / 2, 0, _lastBubbleY - Screen.height + 256);
        TweenPosition tp = mainCamera.GetComponent<TweenPosition>();
        tp.to = new Vector3(mainCamera.transform.localPosition.x, _cameraY, mainCamera.transform.localPosition.z);
        tp.PlayForward();

    }
}


/// <summary>
/// Holds, for one pillar sprite, the node transforms where bubbles are placed and the contact point
/// where the next pillar attaches. Both are set in the inspector.
/// </summary>
public class LevelPillar : MonoBehaviour {

    [SerializeField]
    Transform[] nodes;

    [SerializeField]
    Transform contactPoint;

    public int NodesCount { get { return nodes.Length; } }

    public Transform[] Nodes { get { return nodes; } }

    public Transform ContactPoint { get { return contactPoint; } }
}
