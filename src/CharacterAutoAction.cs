/*
 * Drives a SmoothMoves bone animation for one character. Each visible frame it pushes a tint
 * color, works out a direction index and horizontal mirroring from how far the object moved since
 * the last frame, and keeps a walk or idle clip playing. The clip name is a base name, an
 * underscore and that index. Callers can override this with one-shot clips (PlayAnimation),
 * explicit directions (SetDirectionTo, SetAnimIndex), replacement base names (SetIdleAnimation,
 * SetWalkAnimation) and fades. Update runs color, then direction, then animation, because the
 * animation step reads the movement delta the direction step just wrote; only afterwards does it
 * store the position for the next frame.
 */
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using UniRx;
using UnityEngine;

[RequireComponent(typeof(SmoothMoves.BoneAnimation))]
public class CharacterAutoAction : MonoBehaviour
{
	private const string _DEFAULT_IDLE_ANIMATION_NAME_WITHOUT_INDEX = "Stand";
	private const string _DEFAULT_WALK_ANIMATION_NAME_WITHOUT_INDEX = "Walk";

	public bool updateColor;
	// Inspector
	public Welravia.CharacterDirectionType characterDirectionType;
	public bool updateDirection = true;

	// outSide class access, not using Inspector
	[System.NonSerialized]		public int animIndex;
    [System.NonSerialized]		public bool flipToRight;
	[System.NonSerialized]		public bool isDirectionChangeAvailable;
	[System.NonSerialized]		public PolyNav.PolyNavObstacle polyNavObstacle;	// 길 찾기를 위한 컴포넌트
	[System.NonSerialized]		public bool animEnd;
	[System.NonSerialized]		public bool fadeEnd;
	public bool updateAnimation = true;
    private bool _minigameObject = false;
	/// <summary>
	/// Position at the end of the last Update that ran; movement is measured against it.
	/// </summary>
	private Vector3 _prevPos;
    /// <summary>
    /// Movement since _prevPos, written only by CalculateCharacterDirection; walk is chosen while
    /// its squared length exceeds _diffThreshold, idle otherwise.
    /// </summary>
    private Vector3 _posDiff;
	private float _diffThreshold;
	private SmoothMoves.BoneAnimation _boneAnim;
	/// <summary>
	/// Color pushed to the mesh by CheckAndUpdateColor while updateColor is true; fades animate its
	/// alpha.
	/// </summary>
	Color wrappingColor = Color.white;
	/// <summary>
	/// Handle of the running Fade coroutine, or null; FadeIn and FadeOut refuse to start while it
	/// is set.
	/// </summary>
	private Coroutine _fadeCoroutine;
	bool _isInstantiate;
	private Transform _transform;

    private string _idleAnimNameWithoutIndex;
    private string _walkAnimNameWithoutIndex;

	/// <summary>
	/// Clip names from the previous and current animation pass; a null previous name forces the
	/// walk or idle name to be rebuilt.
	/// </summary>
	private string _prevDefaultAnimationNameWithIndex;
	private string _curDefaultAnimNameWithIndex;

	private string _prevDefaultAnimationNameWithoutIndex;
	private string _curDefaultAnimNameWithoutIndex;

	/// <summary>
	/// Set when the direction index changes so the next animation pass rebuilds the clip name even
	/// if walk/idle did not switch; that pass clears it again.
	/// </summary>
	private  bool _animIndexChanged;

	private Renderer _renderer;

    /// <summary>
    /// Reused buffer for building clip names without allocating a new builder each rebuild.
    /// </summary>
    StringBuilder _animClipName = new StringBuilder();
	
	private void Awake()
	{
		_boneAnim = GetComponent<SmoothMoves.BoneAnimation>();
		_renderer = GetComponent<Renderer>();
		polyNavObstacle = GetComponent<PolyNav.PolyNavObstacle>();
		if (_minigameObject == true)	// 미니게임은 움직이지도 않는 오브젝트도 방향 설정을 해야함.
			isDirectionChangeAvailable = true;
		_transform = transform;
        _diffThreshold = 0.0001f;
        
		// Reset sets _isInstantiate, so direction tracking starts on the first frame with _prevPos
		// at the spawn position.
		Reset();
    }

	private void Update()
	{
		// When the object is hidden and no color change is pending, the whole frame is skipped,
		// including storing _prevPos. The first frame after it reappears therefore measures
		// movement over the whole hidden period.
		if (_renderer.isVisible == false && updateColor == false)
			return;

		CheckAndUpdateColor();
		CheckAndUpdateDirection();
		CheckAndUpdateAnimation();

		_prevPos = _transform.position;
	}

	private void CheckAndUpdateColor()
	{
		if (updateColor == true)
		{
			_boneAnim.updateColors = true;
			_boneAnim.SetMeshColor(wrappingColor);
		}
		else
		{
			_boneAnim.updateColors = false;
		}

		// Once a fade, SetVisible or SetInvisible has finished, the color is applied on this one
		// frame and then color updates stop until another change begins.
		if (fadeEnd == true)
			updateColor = false;
	}

	private void CheckAndUpdateDirection()
	{
		if (_isInstantiate == false)
		{
			_prevPos = _transform.position;
		}
		else if (_animIndexChanged == false)
		{
			if (updateDirection == true)
				CalculateCharacterDirection(_transform.position);
		}

		// Mirroring is applied every frame, so a flipToRight set by any method takes effect here.
		ApplyFlipToRight();
	}

	private void CheckAndUpdateAnimation()
	{
        if (updateAnimation == true)
		{
			// 애니메이션을 기존것과 다르게 수정해야 재생
			_prevDefaultAnimationNameWithoutIndex = _curDefaultAnimNameWithoutIndex;
			_prevDefaultAnimationNameWithIndex = _curDefaultAnimNameWithIndex;

			// The walk name is rebuilt only on the first pass, when switching from idle, or after
			// an index change; otherwise the current name is kept. The name is the base ("Walk" by
			// default), "_" and animIndex appended with Digits.
			if (_posDiff.sqrMagnitude > _diffThreshold) // m_m_011_021_Walk_1
			{
				if (_prevDefaultAnimationNameWithIndex == null || !System.String.Equals(_prevDefaultAnimationNameWithoutIndex, _walkAnimNameWithoutIndex) || _animIndexChanged)
				{
					_animClipName.Clear();
					_animClipName.Append(_walkAnimNameWithoutIndex);
					_animClipName.Append("_");
                    _animClipName.Digits(animIndex);
					_curDefaultAnimNameWithIndex = _animClipName.ToString();
					_curDefaultAnimNameWithoutIndex = _walkAnimNameWithoutIndex;
				}
			}
			else
			{
				if (_prevDefaultAnimationNameWithIndex == null || !System.String.Equals(_prevDefaultAnimationNameWithoutIndex, _idleAnimNameWithoutIndex) || _animIndexChanged)
				{
					_animClipName.Clear();
					_animClipName.Append(_idleAnimNameWithoutIndex);
					_animClipName.Append("_");
                    _animClipName.Digits(animIndex);

                    _curDefaultAnimNameWithIndex = _animClipName.ToString();
					_curDefaultAnimNameWithoutIndex = _idleAnimNameWithoutIndex;
				}
			}

			// If the chosen clip is not playing (a new name, or a one-shot clip that just ended),
			// it is restarted through a coroutine that first waits for the end of the frame.
			if (this._boneAnim.IsPlaying(_curDefaultAnimNameWithIndex) == false)
			{
				StartCoroutine(PlayDefaultAnimation(_curDefaultAnimNameWithIndex));
			}
			_animIndexChanged = false;
		}
	}

	private IEnumerator PlayDefaultAnimation(string clipName)
	{
		// Like several methods here, this dereferences transform.parent, so the object is expected
		// to have a parent.
		Debug.Log("PlayDefaultAnimation. animName : " + clipName, transform.parent.gameObject);

		yield return new WaitForEndOfFrame();

		_boneAnim.Stop();
		_boneAnim.Play(clipName);
	}

	private WrapMode GetAnimationWrapMode(string animNameIncludeIndex)
	{
		// The returned index is used directly, so the clip must exist; PlayAnimation checks that
		// before calling.
		int clipIndex = _boneAnim.GetAnimationClipIndex(animNameIncludeIndex);
		return _boneAnim.mAnimationClips[clipIndex].wrapMode;
	}

	/// <summary>
	/// numberOfAnimationPlay >= 1 태로 넣어야 함.
	/// </summary>
	/// <param name="animName"></param>
	/// <param name="numberOfAnimationPlay"></param>
	public void PlayAnimation(string animName, int numberOfAnimationPlay = 1, bool loop = false)
	{
		Debug.LogFormat("playAnimation. animName : {0}, numberOfAnimationPlay, {1}, loop : {2}", animName, numberOfAnimationPlay, loop);

		// Off-screen characters skip the clip entirely but report animEnd as true, so anything
		// waiting on it moves on.
		if (_renderer.isVisible == false) {
			this.animEnd = true;
			return;
		}

		// Mirroring is decided from the name as given, before index adjustment turns 5 to 7 into 3
		// to 1.
		SetFlipToRight(animName);

		animName = GetAdjustedAnimNameIncludedIndex(animName);

		if (_boneAnim.AnimationClipExists(animName) == false)
		{
			Debug.Log("no animation clip : " + animName);
			return;
		}
		// Only WrapMode.Once clips are accepted, because the coroutine counts plays by waiting for
		// IsPlaying to turn false.
		if (GetAnimationWrapMode(animName) != WrapMode.Once)
		{
			Debug.LogErrorFormat("{0}'s WrapMode is {1}. CharacterAnimation play only WrapMode.Once", animName, GetAnimationWrapMode(animName));
			return;
		}

		StartCoroutine(PlayAnimationCoroutine(animName, numberOfAnimationPlay));
	}

	private IEnumerator PlayAnimationCoroutine(string animName, int numberOfAnimationPlay)
	{
		Debug.LogFormat("PlayAnimationCoroutine. animName : {0}, numberOfAnimationPlay : {1}", animName, numberOfAnimationPlay);
		this.animEnd = false;
		this.updateAnimation = false; // 외부에서 settAnim 등의 애니메이션 세팅을 하려면 true로 바꾸어 주어야 함.

		yield return new WaitForEndOfFrame(); // 이전 Clip의 프로퍼티가 마지막 프레임으로 갱신되도록.

		_boneAnim.Stop();
		_boneAnim.Play(animName);
		ApplyFlipToRight();

		int count = 0;
		// Each time the clip stops, count rises, and the clip is restarted until it has finished
		// numberOfAnimationPlay times. Example with 2: the first stop makes count 1 and replays;
		// the second makes count 2 and breaks. The first stop already gives 1, which is why the
		// value must be at least 1.
		while (count != numberOfAnimationPlay) {
			if (_boneAnim.IsPlaying(animName) == false) {
				if (++count == numberOfAnimationPlay)
					break;
				_boneAnim.Play(animName);
			}
			yield return null;
		}

		yield return new WaitForEndOfFrame(); // animation 실행시 마지막 프레임에 한번 더 Update를 호출하므로 한번 기다려줌.

		// Only the with-index name is switched to idle, so the next animation pass finds that clip
		// not playing and starts it.
		string idleAnimName = _idleAnimNameWithoutIndex;
		idleAnimName += "_" + animIndex;

		_curDefaultAnimNameWithIndex = idleAnimName; // playAnimation이 끝나면 Stand 애니메이션을 실행해야 함.
        
        this.updateAnimation = true;
        this.animEnd = true;
        
		Debug.Log("idleAnimName : " + idleAnimName);
		Debug.Log("Finished playAnimation. animName : " + animName, transform.parent.gameObject);
	}

	/// <summary>
	/// Must be run as a coroutine. At the end of the frame it only restores the two flags; it does
	/// not stop PlayAnimationCoroutine or the current clip.
	/// </summary>
	public IEnumerator StopAnimation()
	{
		yield return new WaitForEndOfFrame();
		this.updateAnimation = true;
		this.animEnd = true;
	}

	public void SetFlipToRight(string animName)
	{
		// 좌우반전이 불필요한 경우
		if (_boneAnim.AnimationClipExists(animName) == true)
		{
			// A clip that exists under the exact given name is played as is, without mirroring.
			this.flipToRight = false;
		}
		else
		{
			// Otherwise, for a name ending in an underscore and one digit, that last digit decides
			// mirroring.
			if (IsAnimNameIncludedIndex(animName) == true)
			{
				int animIndex = int.Parse(animName.Substring(animName.Length - 1, 1));
				SetFlipToRight(animIndex);
			}
		}
	}

    public void SetFlipToRight(int animIndex)
    {
        // Only ever sets the flag; indices of 4 or below leave flipToRight as it was.
        if (animIndex > 4)
            flipToRight = true;
    }

    private void ApplyFlipToRight()
    {
        // Overwrites the whole local scale with (±1, 1, 1), so any other scale on this transform
        // is replaced every frame.
        Vector3 flipped = Vector3.one;
        flipped.x = flipToRight == false ? 1 : -1;
		_transform.localScale = flipped;
    }

	// Moving 시 애니메이션될 캐릭터 방향 재설정
	public void CalculateCharacterDirection(Vector3 targetPos)
    {
		// While direction changes are disabled, _posDiff keeps its last value (zero after Reset),
		// so the animation pass stays on idle.
		if (isDirectionChangeAvailable == false)
			return;

		_animIndexChanged = false;
		_posDiff = targetPos - _prevPos;
        if (_posDiff.sqrMagnitude > 0.0001f)
        {
            // Atan2 is given x first, so the angle is measured from +y, positive toward +x, in
            // −180..180. Examples: (1,1) gives 45, mirrored, Eight index 4−round(1)=3; (0,−1)
            // gives 180 and index 0; (0,1) gives 0 and index 4; (−1,0) gives −90 and index 2,
            // unmirrored.
            float angle = Mathf.Atan2(_posDiff.x, _posDiff.y) * Mathf.Rad2Deg;

			if (angle > 0)
			{
				// 좌우반전
				flipToRight = true;
			}
			else
			{
				flipToRight = false;
			}

			if (characterDirectionType == Welravia.CharacterDirectionType.Eight)
			{
				animIndex = 4 - Mathf.RoundToInt((Mathf.Abs(angle) / 45));
				// 카메라시선 왼쪽,오른쪽앞은 좌우반전 제외
				if (animIndex == 0 || animIndex == 4)
				{
					flipToRight = false;
				}
			}
			else if (characterDirectionType == Welravia.CharacterDirectionType.Four)
			{
				// With four directions, anything more than 89 degrees from +y on either side uses
				// index 1, and the rest use index 3. Type None leaves animIndex unchanged.
				if (Mathf.Abs(angle) > 89)
					animIndex = 1;
				else
					animIndex = 3;
			}

			_animIndexChanged = true;
		}
    }

    public void SetIdleAnimation(string animName)
    {
		Debug.Log("animName : " + animName);
		if (IsAnimNameIncludedIndex(animName) == true)
		{
			// Splits at the last underscore; the regex check guarantees exactly one digit after
			// it. Example "Sit_6" with Eight: index 8−6=2, "Sit_2" must exist, mirroring is set
			// from 6, the base becomes "Sit" and animIndex becomes 2.
			string[] splited = new string[] { animName.Substring(0, animName.LastIndexOf('_')), animName.Substring(animName.LastIndexOf('_') + 1) };
			string originAnimName = splited[0];
			int animIndex = GetAdjustedAnimIndex(int.Parse(splited[1]));

			string newAnimName = originAnimName + "_" + animIndex;
			if (_boneAnim.AnimationClipExists(newAnimName) == false)
			{
				Debug.LogError("animationclips doesn't exist : " + newAnimName);
				return;
			}

			SetFlipToRight(int.Parse(splited[1]));
			this._idleAnimNameWithoutIndex = splited[0];

			if (animIndex != this.animIndex)
			{
				this.animIndex = animIndex;
				_animIndexChanged = true;
			}
		}
		else
		{
			// Without an index, the current animIndex must have a matching clip, and animIndex
			// stays unchanged.
			string newAnimName = animName + "_" + animIndex;
			if (_boneAnim.AnimationClipExists(newAnimName) == false)
			{
				Debug.LogError("animationclips doesn't exist : " + newAnimName);
				return;
			}

			this._idleAnimNameWithoutIndex = animName;
		}

		Debug.LogFormat(transform.parent.gameObject, "idleAnimation : {0}, AnimIndex : {1}", _idleAnimNameWithoutIndex, animIndex);
    }

    public void SetWalkAnimation(string animNameWithoutIndex)
    {
		// Only the current direction index is validated; other indices for this base name are not
		// checked.
		string animName = animNameWithoutIndex + "_" + animIndex;
		if (_boneAnim.AnimationClipExists(animName) == false)
		{
			Debug.LogError("animationclips doesn't exist : " + animName);
			return;
		}
		this._walkAnimNameWithoutIndex = animNameWithoutIndex;
    }

	/// <summary>
	/// 특정 방향(타겟 위치)으로 캐릭터를 설정하고 싶을 때 사용
	/// </summary>
	/// <param name="targetPos"></param>
    public void SetDirectionTo(Vector3 targetPos)
	{
		Debug.Log("[SetDirectionTo : " + targetPos, transform.parent.gameObject);
		if (isDirectionChangeAvailable == false)
			return;

		// 캐릭터자신--------------타겟위치
		Vector3 posDiff = targetPos - transform.position;

		// Unlike CalculateCharacterDirection there is no minimum distance, and a change is always
		// flagged. A target at the current position gives Atan2(0,0)=0, which is index 4 for
		// Eight.
		float angle = Mathf.Atan2(posDiff.x, posDiff.y) * Mathf.Rad2Deg;
		if (angle > 0)
		{
			flipToRight = true;
		}
		else
		{
			flipToRight = false;
		}
		if (characterDirectionType == Welravia.CharacterDirectionType.Eight)
		{
			animIndex = 4 - Mathf.RoundToInt((Mathf.Abs(angle) / 45));
			// 카메라시선 왼쪽,오른쪽앞은 좌우반전 제외
			if (animIndex == 0 || animIndex == 4)
			{
				flipToRight = false;
			}
		}
		else if (characterDirectionType == Welravia.CharacterDirectionType.Four)
		{
			if (Mathf.Abs(angle) > 89)
				animIndex = 1;
			else
				animIndex = 3;
		}
		_animIndexChanged = true;
	}

    public void SetAnimIndex(int directionIndex)
    {
        Debug.Log("SetAnimIndex. objectDiration : "+ directionIndex, transform.parent.gameObject );
		Debug.LogFormat(transform.parent.gameObject, "characterDirectionType : {0}, directionIndex : {1}", characterDirectionType, directionIndex);
		flipToRight = false;
        if (directionIndex > 4)
        {
            flipToRight = true;
        }

		// Example: directionIndex 6 sets flipToRight and gives index 2 for Eight, 3 for Four and 1
		// for None.
		animIndex = GetAdjustedAnimIndex(directionIndex);

        Debug.Log("animIndex : " + animIndex, transform.parent.gameObject);
		_animIndexChanged = true;
    }
    
	private int GetAdjustedAnimIndex(int animIndex)
	{
		Debug.Log("animIndex : " + animIndex);
		// Mirrored directions fold back: 5→3, 6→2, 7→1.
		if (animIndex > 4)
		{
			//8방향 애니메이션만 있으므로 4 이상은 4로 설정
			animIndex = 8 - animIndex;
		}
		
		// flip to right 는 SetFlipToRight 함수에서 처리함.
		
		if (characterDirectionType == Welravia.CharacterDirectionType.None)
		{
			animIndex = 1;
		}
		else if (characterDirectionType == Welravia.CharacterDirectionType.Four)
		{
			// Four keeps 1 for inputs of 0 or 1 and uses 3 for anything above.
			if (animIndex > 1)
				animIndex = 3;
			else
				animIndex = 1;
		}

		Debug.Log("return animIndex : "+ animIndex);
		return animIndex;
	}

	public string GetAdjustedAnimNameIncludedIndex(string animName)
	{
		Debug.Log("GetAdjustedAnimNameIncludedIndex : " + animName, transform.parent.gameObject);

		if (IsAnimNameIncludedIndex(animName) == true)
		{
			Debug.Log("animIndex is included ");
			// Only the final character is replaced, so "Attack_7" with Eight becomes "Attack_1".
			int originAnimIndex = int.Parse(animName.Substring(animName.Length - 1, 1));	// 마지막 Index만 가져옴.
			int newAnimIndex = GetAdjustedAnimIndex(originAnimIndex);
			if (originAnimIndex != newAnimIndex)
			{
				animName = animName.Substring(0, animName.Length - 1) + newAnimIndex.ToString();
			}

			// As a side effect, later walk and idle names follow the direction of the one-shot
			// clip.
			this.animIndex = newAnimIndex;
		}
		else
		{
			// Names without an index get the current animIndex appended.
			animName = animName + "_" + animIndex;
		}
		
		Debug.Log("return animName : " + animName);
		return animName;
	}

	private bool IsAnimNameIncludedIndex(string animName)
	{
		// True only for an underscore followed by exactly one digit at the end: "Walk_3" matches,
		// while "Walk_12" and "Walk" do not.
		Match match = Regex.Match(animName, @"_\d{1}$");
		return match.Success;
	}

    public void SetVisible()
    {
		Debug.Log("SetVisible", transform.parent.gameObject);

		// 기존에 페이드하는 코루틴이 있으면 페이드 아웃 하지 않아야 함.
		if (_fadeCoroutine != null)
		{
			StopCoroutine(_fadeCoroutine);
			_fadeCoroutine = null;
		}

		// With updateColor and fadeEnd both set, the next Update pushes opaque white once and then
		// stops color updates.
		updateColor = true;
		wrappingColor = new Color(1f, 1f, 1f, 1f);	// 알파 1
		fadeEnd = true;
	}

	public void SetInvisible()
	{
		Debug.Log("SetInvisible", transform.parent.gameObject );
        
        // 기존에 페이드하는 코루틴이 있으면 페이드 아웃 하지 않아야 함.
        if( _fadeCoroutine != null ) {
			StopCoroutine(_fadeCoroutine);
			_fadeCoroutine = null;
		}
        
        this.updateColor = true;
        this.wrappingColor = new Color(1f, 1f, 1f, 0f);
        // Unlike SetVisible, alpha 0 is pushed to the mesh right away instead of on the next
        // Update.
        _boneAnim.updateColors = true;
        _boneAnim.SetMeshColor(wrappingColor);
        this.fadeEnd = true;
	}

	private IEnumerator Fade(bool fadeIn, float duration = 1.5f)
	{
		Debug.Log("Fade. duration : " + duration);
		float elapsed = 0.0f;
		// Starts from the current color, so the alpha moves from wherever it is now. Example: a
		// fade-out from alpha 1 over 1.5 s gives alpha 0.5 at 0.75 s.
		var from = wrappingColor;
		var to = from;
		to.a = fadeIn ? 1f : 0f;

		updateColor = true;
        _boneAnim.updateColors = true;

		// A duration of zero or less skips the loop and leaves the color unchanged.
		while (elapsed < duration)
		{
			elapsed += Time.deltaTime;
			var step = Mathf.Clamp(elapsed / duration, 0f, 1f);
			wrappingColor = Color.Lerp(from, to, step);
			yield return null;
		}

		// After a fade-out, updateColor stays true, but fadeEnd makes the next Update apply the
		// final color and then clear it.
		if (fadeIn)
			updateColor = false;
		_fadeCoroutine = null;
        fadeEnd = true;
	}
    
    public IEnumerator FadeIn(float duration = 1.5f)
    {
		Debug.Log("FadeIn. duration : " + duration, transform.parent.gameObject);
		// Must be run as a coroutine; yielding the inner Fade makes the caller resume when the
		// fade ends. A request made while another fade runs is dropped.
		if(_fadeCoroutine == null )
		{
			fadeEnd = false;
			yield return _fadeCoroutine = StartCoroutine(Fade(true, duration));
		}
		else
		{
			Debug.Log("another fade coroutine running. try later", transform.parent.gameObject);
		}
    }

    public IEnumerator FadeOut(float duration = 1.5f)
    {
		Debug.Log("FadeOut. duration : " + duration);
		if( _fadeCoroutine == null )
		{
			fadeEnd = false;
			yield return _fadeCoroutine = StartCoroutine(Fade(false, duration));
		}
		else
		{
			Debug.Log("another fade coroutine running. try later", transform.parent.gameObject );
		}
    }

    public void Reset()
    {
        // Called from Awake; restores the start state: opaque, direction index 1, no pending
        // change, and the Stand and Walk base names.
        _fadeCoroutine = null;
        
		_prevPos = transform.position;
		_posDiff = Vector3.zero;
		animIndex = 1;
        animEnd = true;
        fadeEnd = true;
		wrappingColor = Color.white;
        _isInstantiate = true;
		_animIndexChanged = false;
        
		this._idleAnimNameWithoutIndex = _DEFAULT_IDLE_ANIMATION_NAME_WITHOUT_INDEX;
		this._walkAnimNameWithoutIndex = _DEFAULT_WALK_ANIMATION_NAME_WITHOUT_INDEX;
	}
}
