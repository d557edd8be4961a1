/// <summary>
/// Base MonoBehaviour for every board piece: it binds itself to a Cell, animates the move into that
/// cell, runs or postpones burn and harvest checks, and manages its own destruction. ManualStart
/// must run first, because it caches the material, copies speed from the piece below, places the
/// piece through SetCell and reports it to gameLogic. A move goes SetCell, then NormalizePosition,
/// then the Fly or Drop coroutine, then a callback that sets Ready and either runs CheckBurn or
/// leaves it for Update. Killing goes through CandyKill, which waits while the hard lock count is
/// above zero and is completed by UnlockThis; KillSilent then frees the cell and Delete destroys
/// the object once every lock is released. Subclasses supply kind, color, activation and burn
/// behaviour through the virtual members.
/// </summary>
public abstract class CandyObject : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject x2Child;
	public System.Collections.Generic.List<UnityEngine.Sprite> sprites;
	internal Cell Cell;
	internal bool isSelected;
	internal bool activationDisabled;
	private UnityEngine.Material material;
	private UnityEngine.Vector3 initialScale;
	internal bool Ready;
	private bool activated;
	private bool activatedThis;
	/// <summary>
	/// Hard lock count: a non-forced kill is postponed while it is above zero.
	/// </summary>
	private int locked;
	/// <summary>
	/// Fall and input lock count; Delete waits for this and the hard count to reach zero.
	/// </summary>
	private int softLocked;
	internal bool needToKill;
	private UnityEngine.SpriteRenderer render;
	private bool checkBurnScheduled;
	internal bool killed;
	/// <summary>
	/// Current move speed in local units per second; pieces falling above read it to avoid
	/// overlapping this one.
	/// </summary>
	private float velocity;
	/// <summary>
	/// Frame on which the last move ended; Drop keeps the old speed only if the next drop starts
	/// within one frame.
	/// </summary>
	private int lastvecolityFrame;
	private UnityEngine.Vector3 lastDirection;
	private bool killEffectPlayed;
	private bool animated;
	private bool ReadyInProgress;
	/// <summary>
	/// Shared counter appended to object names, so pieces in the same cell get different names.
	/// </summary>
	private static int nameIndex;
	private int lockedFall;
	private int lockedInput;
	private int lockedCommon;
	private bool willBeKilled;
	private UnityEngine.GameObject cageObject;
	internal bool cage;
	/// <summary>
	/// The direct flag saved for a postponed kill, passed on when UnlockThis finally runs KillRaw.
	/// </summary>
	private bool needToKillDirect;
	private bool x2;
	/// <summary>
	/// Sorting order from ManualStart; Animate raises it and StopAnimating puts it back.
	/// </summary>
	private int defaultLayerOrder;
	public abstract ItemKind GetKind();
	public abstract ColorKind GetColor();
	internal bool Selected
	{
		set
		{
			isSelected = value;
			// The tint depends on material from ManualStart: white at half alpha when selected,
			// mid grey when not.
			material.SetColor(
				"_TintColor",
				value
					? new UnityEngine.Color(1f, 1f, 1f, 0.5f)
					: new UnityEngine.Color(0.5f, 0.5f, 0.5f, 0.5f));
		}
	}
	protected virtual System.Collections.IEnumerator ActivateCoroutine(
		bool scores,
		BurnKind burnKind,
		int pathLength,
		int index,
		int x2count)
	{
		yield break;
	}
	public virtual void CheckBurnPrivate(bool forced)
	{
	}
	public virtual bool CanExplode()
	{
		return false;
	}
	/// <summary>
	/// If game logic is unlocked, or forced is set, this runs the harvest check and then the
	/// subclass burn check; otherwise it sets a flag that Update acts on later.
	/// </summary>
	public void CheckBurn(bool forced)
	{
		if (killed)
		{
			return;
		}
		if (The.gameLogic.IsUnlocked() || forced)
		{
			CheckHarvest();
			CheckBurnPrivate(forced);
		}
		else
		{
			ScheduleCheckBurn();
		}
	}
	protected void ScheduleCheckBurn()
	{
		// Update clears this flag and repeats the check once gameLogic.IsReady holds and this
		// piece has no hard lock.
		checkBurnScheduled = true;
		The.gameLogic.ResetLoseTimer();
	}
	protected virtual void CheckHarvest()
	{
		// Harvest happens only in CollectTargetItems levels, on a collector cell, and when the
		// level target fits this piece.
		if (The.level.WinCondition == WinCondition.CollectTargetItems &&
			Cell.collector &&
			The.level.FitTarget(this, null))
		{
			Harvest();
		}
	}
	public void BurnCoroutine(bool scores, BurnKind burnKind, int pathLength, int index)
	{
		// activatedThis lets the activation coroutine start at most once; it runs on gameLogic, so
		// this object's StopAllCoroutines does not stop it.
		if (!activatedThis && !activationDisabled)
		{
			activatedThis = true;
			The.gameLogic.StartCoroutine(ActivateCoroutine(scores, burnKind, pathLength, index, 0));
		}
	}
	protected virtual bool TryBurn(int pathLength, BurnKind burnKind)
	{
		return true;
	}
	public void ManualStart(Cell cell)
	{
		render = transform.GetComponentInChildren<UnityEngine.SpriteRenderer>();
		if (render != null)
		{
			material = render.material;
			// Every piece uses the shared objects shader, so the _TintColor used by Selected
			// applies to it.
			material.shader = GamePrefabs.instance.ObjectsShader;
			defaultLayerOrder = render.sortingOrder;
		}
		else
		{
			// Pieces with no sprite fall back to a mesh renderer; defaultLayerOrder then stays 0.
			var meshComponent = transform.GetComponentInChildren<UnityEngine.MeshRenderer>();
			if (meshComponent != null)
			{
				material = meshComponent.material;
				material.shader = GamePrefabs.instance.ObjectsShader;
			}
		}
		initialScale = transform.localScale;
		if (sprites != null && sprites.Count > 0 && render != null)
		{
			// Random.Range with ints excludes the upper bound, so any sprite may be chosen.
			render.sprite = sprites[UnityEngine.Random.Range(0, sprites.Count)];
		}
		gameObject.AddComponent<CandyObjectTouch>();
		if (cell.cellConfig.cage)
		{
			// The cell's cage flag moves onto this piece, so the cell itself no longer reports a
			// cage.
			cell.cellConfig.cage = false;
			AddCage();
		}
		SetCell(cell, null, true, false);
		// Row + 1 is the next cell down, so a new piece starts at the speed of the piece falling
		// below it.
		var cObject = GetNeighbour(0, 1);
		if (cObject != null)
		{
			velocity = cObject.velocity;
		}
		if (x2Child != null)
		{
			x2Child.SetActive(false);
		}
		// For example, column 3, row 5 and counter 12 give a name starting "3x5 Normal" and ending
		// "12".
		name = string.Format(
			"{0}x{1} {2} {3} {4}",
			cell.column,
			cell.row,
			GetKind(),
			GetColor(),
			nameIndex++);
		The.gameLogic.OnCreateCandy(this);
	}
	public void AddX2()
	{
		x2 = true;
		// x2Child must be assigned; ManualStart hides it, and only this call shows it.
		x2Child.SetActive(true);
	}
	internal void AnimateIn(float time)
	{
		// Animate cancels any pending invoke and restarts the coroutine by name, so repeated calls
		// never run two pulses.
		Invoke("Animate", time);
	}
	internal void Animate()
	{
		if (render != null)
		{
			// Lifting the sorting order draws the pulsing piece above its neighbours.
			render.sortingOrder++;
		}
		animated = true;
		CancelInvoke("Animate");
		StopCoroutine("AnimateCoroutine");
		StartCoroutine("AnimateCoroutine");
	}
	/// <summary>
	/// An endless pulse between initialScale / 1.2 and initialScale * 1.2 with a 0.8 Timer for each
	/// half, so a scale of 1 swings between about 0.833 and 1.2.
	/// </summary>
	private System.Collections.IEnumerator AnimateCoroutine()
	{
		while (true)
		{
			var newScale = initialScale * 1.2f;
			var newScale2 = initialScale / 1.2f;
			{
				var t = new Timer(0.8f);
				while (!t.IsEnded())
				{
					transform.localScale = UnityEngine.Vector3.Lerp(
						newScale2,
						newScale,
						t.GetCompletePercent());
					yield return null;
				}
			}
			{
				var t = new Timer(0.8f);
				while (!t.IsEnded())
				{
					transform.localScale = UnityEngine.Vector3.Lerp(
						newScale,
						newScale2,
						t.GetCompletePercent());
					yield return null;
				}
			}
			yield return null;
		}
	}
	internal void StopAnimating()
	{
		// Unity's overloaded comparison makes this false once the object is destroyed, so no
		// component calls are made on it.
		if (this != null)
		{
			CancelInvoke("Animate");
			StopCoroutine("AnimateCoroutine");
			// Scale is reset only on a living piece, so the shrink-to-zero kill effect is not
			// undone.
			if (!killed && !needToKill && animated)
			{
				transform.localScale = initialScale;
			}
			if (render != null)
			{
				render.sortingOrder = defaultLayerOrder;
			}
		}
		animated = false;
	}
	public CandyObject GetNeighbour(int dx, int dy)
	{
		// Returns null when this piece has no cell or when GetCell yields no cell at the offset.
		if (Cell == null)
		{
			return null;
		}
		var cell = The.gameLogic.GetCell(Cell.column + dx, Cell.row + dy);
		if (cell != null)
		{
			return cell.candy;
		}
		return null;
	}
	public void SetCell(Cell newCell, System.Action onReady, bool bounce, bool forced)
	{
		SetCellRaw(newCell);
		NormalizePosition(onReady, bounce, forced);
	}
	public void SetCellRaw(Cell newCell)
	{
		// Only logs when the old cell still holds another piece and then overwrites anyway; the
		// old cell's candy is not cleared here, which MoveToCell does first.
		if (Cell != null &&
			Cell.candy != null &&
			Cell.candy != this)
		{
			UnityEngine.Debug.LogError(
				"Replacing candy " + Cell.candy + " with " + this + " at " + newCell);
		}
		Cell = newCell;
		Cell.candy = this;
	}
	public void ClearCell()
	{
		if (Cell == null ||
			Cell.candy == null)
		{
			return;
		}
		// The piece detaches only if the cell still points at it; otherwise its own Cell reference
		// is kept.
		if (Cell.candy == this)
		{
			Cell.candy = null;
			Cell = null;
		}
	}
	public void NormalizePosition(System.Action onReady, bool bounce, bool forced)
	{
        var callback = new System.Action(delegate
        {
            SetReadyTrue();
            if (Cell == null)
            {
                return;
            }
            transform.localPosition = Cell.localPosition;
            // A piece that may keep falling leaves its burn check to Update instead of matching in
            // mid-fall.
            if (MaybeWillFallDown() || CanFallDown())
            {
                ScheduleCheckBurn();
            }
            else
            {
                CheckBurn(false);
            }
            if (onReady != null)
            {
                onReady();
            }
        });
        var distance = UnityEngine.Vector3.Distance(Cell.localPosition, transform.localPosition);
        // Gaps of 0.01 or less count as already in place, and the callback runs at once.
        if (distance > 0.01f)
        {
            SetReadyFalse();
            var direction = Cell.localPosition - transform.localPosition;
            // Horizontal or forced moves fly at a fixed speed; other moves drop with acceleration
            // and may bounce.
            if (forced || UnityEngine.Mathf.Abs(direction.y) < 0.0001f)
            {
                StartCoroutine(Fly(callback, direction));
            }
            else
            {
                StartCoroutine(Drop(bounce, callback, direction));
            }
        }
        else
        {
            callback();
        }
	}
	private void SetReadyTrue()
	{
		// StartCoroutine runs SetReady at once up to its first yield, so Ready is already set when
		// this returns.
		StartCoroutine("SetReady");
	}
	public void SetReadyFalse()
	{
		// Called when a move begins, so the piece is not Ready and not counted by
		// IsUnlockedAndReadyOnProgress while it moves.
		Ready = false;
		ReadyInProgress = false;
		StopCoroutine("SetReady");
	}
	private System.Collections.IEnumerator SetReady()
	{
		ReadyInProgress = true;
		Ready = true;
		ReadyInProgress = false;
		CheckBurn(false);
		yield break;
	}
	/// <summary>
	/// Accelerates at 40 units per second squared: at 60 frames per second a drop from rest gains
	/// about 0.67 units per second each frame.
	/// </summary>
	private System.Collections.IEnumerator Drop(bool bounce, System.Action callback, UnityEngine.Vector3 direction)
	{
		CancelInvoke("PlayDropSound");
		var targetPath = direction.magnitude;
		direction = direction.normalized;
		var path = 0f;
		if (lastvecolityFrame + 1 < UnityEngine.Time.frameCount)
		{
			velocity = 0;
		}
		// A change of direction larger than 0.2 cuts the carried speed to a quarter.
		if (UnityEngine.Vector3.Distance(direction, lastDirection) > 0.2f)
		{
			velocity /= 4f;
		}
		lastDirection = direction;
		CheckCollision();
		while (true)
		{
			var currentPath = velocity * UnityEngine.Time.deltaTime;
			path += currentPath;
			// The last partial step is never applied; the piece snaps to the cell below this loop.
			if (path >= targetPath)
			{
				break;
			}
			transform.localPosition += direction * currentPath;
			velocity += 40f * UnityEngine.Time.deltaTime;
			CheckCollision();
			yield return null;
		}
		// A piece that lost its cell during the fall stops without snapping or calling back.
		if (Cell == null)
		{
			yield break;
		}
		transform.localPosition = Cell.localPosition;
		var canFallDown = CanFallDown();
		var maybeWillFallDown = MaybeWillFallDown();
		Invoke("PlayDropSound", 0.005f);
		// The bounce runs only when the piece cannot fall on now but the cell below may still
		// clear.
		if (!canFallDown &&
			maybeWillFallDown &&
			bounce)
		{
			path = 0;
			// Reversing 15% of the landing speed sends it back up, for example 10 becomes -1.5,
			// until gravity brings path back above zero.
			velocity = -velocity * 0.15f;
			while (true)
			{
				var currentPath = velocity * UnityEngine.Time.deltaTime;
				path += currentPath;
				if (path > 0)
				{
					break;
				}
				transform.localPosition += direction * currentPath;
				velocity += 40f * UnityEngine.Time.deltaTime;
				yield return null;
			}
		}
		lastvecolityFrame = UnityEngine.Time.frameCount;
		if (Cell == null)
		{
			yield break;
		}
		transform.localPosition = Cell.localPosition;
		callback();
	}
	private void PlayDropSound()
	{
		SoundFxManager.instance.PlayCandyDropSound();
	}
	/// <summary>
	/// Moves at a fixed 7.5 units per second, so a one-cell move takes about 0.13 seconds.
	/// </summary>
	private System.Collections.IEnumerator Fly(System.Action callback, UnityEngine.Vector3 direction)
	{
		var targetPath = direction.magnitude;
		direction = direction.normalized;
		var path = 0f;
		lastDirection = direction;
		velocity = 7.5f;
		while (true)
		{
			var currentPath = velocity * UnityEngine.Time.deltaTime;
			path += currentPath;
			if (path >= targetPath)
			{
				break;
			}
			transform.localPosition += direction * currentPath;
			yield return null;
		}
		if (Cell == null)
		{
			yield break;
		}
		transform.localPosition = Cell.localPosition;
		lastvecolityFrame = UnityEngine.Time.frameCount;
		if (Cell == null)
		{
			yield break;
		}
		transform.localPosition = Cell.localPosition;
		callback();
	}
	private void CheckCollision()
	{
		if (Cell == null)
		{
			return;
		}
		// When within 0.8 of the piece in the next row down, speed is capped at that piece's speed
		// so the two do not overlap.
		var cell = The.gameLogic.GetCell(Cell.column, Cell.row + 1);
		if (cell != null &&
			cell.candy != null &&
			cell.candy != this &&
			UnityEngine.Vector3.Distance(transform.localPosition, cell.candy.transform.localPosition) < 0.8f)
		{
			velocity = System.Math.Min(velocity, cell.candy.velocity);
		}
	}
	/// <summary>
	/// True when the cell below can move and is either empty or holds a piece whose velocity vector
	/// differs by more than 0.2; two pieces falling together at equal speed give false.
	/// </summary>
	internal bool MaybeWillFallDown()
	{
		var cell = The.gameLogic.GetCell(Cell.column, Cell.row + 1);
		return CanMove() &&
			cell != null &&
			cell.CanMove() &&
			(cell.candy == null ||
			UnityEngine.Vector2.Distance(cell.candy.velocity * cell.candy.lastDirection, velocity * lastDirection) > 0.2f);
	}
	public void CandyKill(bool forced, bool stopCoroutines, bool effect, bool direct)
	{
		// OnDestroyCandy is reported only on the first call, before the piece is killed or marked
		// for a later kill.
		willBeKilled = true;
		if (!killed && !needToKill)
		{
			The.gameLogic.OnDestroyCandy(this);
		}
		if (locked == 0 || forced)
		{
			KillRaw(stopCoroutines, effect, direct);
		}
		else if (!needToKill)
		{
			// While hard-locked, the effect plays now but removal waits until UnlockThis brings
			// the count to zero.
			if (effect)
			{
				KillEffect();
			}
			needToKill = true;
			needToKillDirect = direct;
		}
	}
	public virtual void Kill(bool direct)
	{
		CandyKill(false, true, true, direct);
	}
	public void MoveToCell(Cell emptyCell, System.Action callback, bool bounce, bool forced)
	{
		// Clearing first keeps SetCellRaw from logging a replaced candy.
		ClearCell();
		SetCell(emptyCell, callback, bounce, forced);
	}
	public bool CheckFallDown()
	{
		// Moves without any check and always returns true; CanFallDown is the test.
		var cell = The.gameLogic.GetDownCell(Cell.column, Cell.row);
		MoveToCell(cell, null, true, false);
		return true;
	}
	public bool CanFallDown()
	{
		var cell = The.gameLogic.GetDownCell(Cell.column, Cell.row);
		if (cell != null &&
			cell.candy == null &&
			cell.CanMove() &&
			CanMove())
		{
			return true;
		}
		return false;
	}
	public bool IsUnlockedAndReadyOnProgress()
	{
		return locked == 0 && (Ready || ReadyInProgress);
	}
	public void KillRaw(bool stopCoroutines, bool effect, bool direct)
	{
		willBeKilled = true;
		if (!killed)
		{
			// OnCandyKilled runs while Cell is still set, before KillSilent clears it.
			OnCandyKilled(direct);
			KillSilent(stopCoroutines, effect);
		}
	}
	protected virtual void OnCandyKilled(bool direct)
	{
		Cell.OnCandyKilled();
		if (direct)
		{
			The.gameLogic.OnNeighbourKilled4(Cell.column, Cell.row);
		}
	}
	public void KillSilent(bool stopCoroutines, bool effect)
	{
		willBeKilled = true;
		if (killed)
		{
			UnityEngine.Debug.LogWarning("Already killed?");
			return;
		}
		if (this == null)
		{
			UnityEngine.Debug.LogWarning("Already killed");
			return;
		}
		StopAnimating();
		ClearCell();
		// Cleared before UnlockAll, so the final UnlockThis does not call KillRaw again.
		needToKill = false;
		if (stopCoroutines)
		{
			// Locks held on gameLogic are released before the coroutines that would have released
			// them are stopped.
			UnlockAll();
			CheckLocks();
			StopAllCoroutines();
		}
		killed = true;
		// Started after StopAllCoroutines, so Delete itself is not cancelled.
		StartCoroutine(Delete(effect));
	}
	private System.Collections.IEnumerator Delete(bool effect)
	{
		if (effect)
		{
			KillEffect();
		}
		else
		{
			transform.localScale = UnityEngine.Vector3.zero;
		}
		// The one-second wait lets the 0.8 second shrink from KillEffect finish first.
		yield return new UnityEngine.WaitForSeconds(1f);
		while (IsLocked() || IsLockedSoft())
		{
			yield return null;
		}
		iTween.Stop(gameObject);
		CheckLocks();
		UnityEngine.Object.Destroy(gameObject);
	}
	private void CheckLocks()
	{
		if (IsLocked())
		{
			UnityEngine.Debug.LogError("StopAllCoroutines on locked " + this);
		}
	}
	protected virtual void KillEffect()
	{
		StopAnimating();
		// The effect plays at most once, even if CandyKill already played it while a kill was
		// postponed.
		if (killEffectPlayed)
		{
			return;
		}
		killEffectPlayed = true;
		iTween.ScaleTo(gameObject, UnityEngine.Vector3.zero, 0.8f);
		UnityEngine.Object.Instantiate(GamePrefabs.instance.starParticles, transform.position, UnityEngine.Quaternion.identity);
	}
	protected void Update()
	{
		if (killed || needToKill || Cell == null)
		{
			return;
		}
		if (Cell != null &&
			checkBurnScheduled &&
			The.gameLogic.IsReady() &&
			!IsLocked())
		{
			checkBurnScheduled = false;
			CheckHarvest();
			CheckBurnPrivate(false);
		}
		// If the cell now points at another piece, this one is force-killed with no effect.
		if (!killed && Cell.candy != this)
		{
			UnityEngine.Debug.LogError("Unknown candy " + this);
			CandyKill(true, true, false, false);
		}
	}
	public bool CanMove()
	{
		return CanMoveInternal() && Cell.CanMove();
	}
	public virtual bool CanMoveInternal()
	{
		return !killed && !needToKill;
	}
	public virtual bool CanBeActivated()
	{
		return !cage && Cell.IsVisible();
	}
	protected void Harvest()
	{
		// Scores as a direct burn with path length 1 before killing the piece.
		AddScore(BurnKind.Direct, 1, 0, 0);
		The.gameLogic.OnHarvestCollected(this);
		Kill(false);
	}
	/// <summary>
	/// Raises three counters: lockedCommon, the hard count and gameLogic's lock; Unlock lowers all
	/// three, and the last hard unlock may finish a postponed kill.
	/// </summary>
	public void Lock()
	{
		lockedCommon++;
		LockThis();
		The.gameLogic.Lock();
	}
	protected void LockThis()
	{
		if (killed)
		{
			return;
		}
		locked++;
	}
	protected void LockThisSoft()
	{
		if (killed)
		{
			return;
		}
		softLocked++;
	}
	protected void UnlockThisSoft()
	{
		softLocked--;
	}
	/// <summary>
	/// Once the count reaches zero, a kill postponed by CandyKill runs here with its saved direct
	/// flag.
	/// </summary>
	protected void UnlockThis()
	{
		locked--;
		if (!IsLocked() && needToKill)
		{
			KillRaw(true, true, needToKillDirect);
		}
	}
	public void Unlock()
	{
		lockedCommon--;
		The.gameLogic.Unlock();
		UnlockThis();
	}
	protected void UnlockFall()
	{
		lockedFall--;
		UnlockThisSoft();
		The.gameLogic.UnlockFall();
	}
	protected void LockFall()
	{
		if (killed)
		{
			return;
		}
		lockedFall++;
		LockThisSoft();
		The.gameLogic.LockFall();
	}
	protected void BlockInput()
	{
		if (killed)
		{
			return;
		}
		lockedInput++;
		LockThisSoft();
		The.gameLogic.BlockInput();
	}
	protected void UnblockInput()
	{
		lockedInput--;
		UnlockThisSoft();
		The.gameLogic.UnblockInput();
	}
	public bool IsLocked()
	{
		return locked > 0;
	}
	public bool IsLockedSoft()
	{
		return softLocked > 0;
	}
	/// <summary>
	/// Each counter is drained through its own unlock method, so gameLogic's matching counters drop
	/// as well.
	/// </summary>
	private void UnlockAll()
	{
		while (lockedFall > 0)
		{
			UnlockFall();
		}
		while (lockedInput > 0)
		{
			UnblockInput();
		}
		while (lockedCommon > 0)
		{
			Unlock();
		}
	}
	private void OnDestroy()
	{
		if (IsLocked() || IsLockedSoft())
		{
			UnityEngine.Debug.LogWarning("Destroying locked candy " + this);
		}
	}
	internal void Activate(int pathLength, BurnKind burnKind, int index, int x2count)
	{
		// A caged piece only loses its cage; otherwise it activates once, when TryBurn accepts,
		// and records its cell as burned.
		if (cage)
		{
			RemoveCage();
		}
		else if (!activatedThis &&
			TryBurn(pathLength, burnKind))
		{
			activatedThis = true;
			The.gameLogic.AddToBurned(Cell);
			// Pieces that can act alone run ActivateOne at once; the rest run the activation
			// coroutine on this object with x2count.
			if (CanBeActivatedOne())
			{
				ActivateOne();
			}
			else
			{
				StartCoroutine(ActivateCoroutine(true, burnKind, pathLength, index, x2count));
			}
		}
	}
	public bool CanBeActivated(CandyObject candy)
	{
		return !cage && CanBeActivatedInternal(candy);
	}
	public virtual bool CanBeActivatedInternal(CandyObject candy)
	{
		return false;
	}
	protected virtual void AddScore(BurnKind burnKind, int pathLength, int index, int x2count)
	{
		The.gameLogic.AddScoreNoMult(
			ScoresSetup.GetScore(GetKind(), burnKind, pathLength, index, x2count),
			gameObject,
			GetColor());
	}
	public virtual bool Fit(ItemCount target)
	{
		var color = GetColor();
		var itemKind = GetKind();
		// A Random target color matches any piece color of the same kind.
		return target.ItemKind == itemKind &&
			(target.Color == color ||
			target.Color == ColorKind.Random);
	}
	public virtual void OnNeighbourKilled()
	{
		if (cage)
		{
			RemoveCage();
		}
	}
	public virtual int GetObjectEstimatedScore()
	{
		return 1;
	}
	public virtual void AfterMove()
	{
	}
	public bool CanPossiblyFallDown()
	{
		if (CanFallDown())
		{
			return true;
		}
		// Also true when the piece below is already marked to be killed.
		if (Cell.Down != null &&
			Cell.Down.candy != null &&
			Cell.Down.candy.WillBeKilled())
		{
			return true;
		}
		return false;
	}
	public bool WillBeKilled()
	{
		return willBeKilled;
	}
	public virtual bool CanBeKilledWithKiller()
	{
		return true;
	}
	public bool CanMoveLeft(bool basement)
	{
		// Moves into the left cell of the same row; with basement set, only when the straight fall
		// is blocked by a missing cell, an unavailable cell or a piece that cannot move.
		return !killed &&
			CanMove() &&
			CanFallDiagonal(-1, 0) &&
			(!basement ||
			Cell.Down == null ||
			!Cell.Down.cellConfig.isAvalable ||
			(Cell.Down.candy != null &&
			!Cell.Down.candy.CanMove()));
	}
	public bool CanFallDiagonal(int dx, int dy)
	{
		if (!CanMove() || killed)
		{
			return false;
		}
		// Scans the target column from this row upward until a cell is missing or cannot move; any
		// piece found there blocks the sideways move.
		for (var i = 0; i < The.level.MaxSize; i++)
		{
			var cellUp = The.gameLogic.GetCell(Cell.column + dx, Cell.row - i);
			if (cellUp == null ||
				!cellUp.CanMove())
			{
				break;
			}
			if (cellUp.candy != null)
			{
				return false;
			}
		}
		return CanFallDiagonalRaw(dx, dy);
	}
	protected bool CanFallDiagonalRaw(int dx, int dy)
	{
		var cell = The.gameLogic.GetCell(Cell.column + dx, Cell.row + dy);
		// The target cell must be available, empty, able to move and not a generator.
		if (cell != null &&
			cell.cellConfig.isAvalable &&
			cell.candy == null &&
			cell.CanMove() &&
			!cell.CanGenerate())
		{
			return true;
		}
		return false;
	}
	public void MoveLeft()
	{
		FallDiagonal(-1, 0);
	}
	private void FallDiagonal(int dx, int dy)
	{
		var cell = The.gameLogic.GetCell(Cell.column + dx, Cell.row + dy);
		// Sideways moves never bounce.
		MoveToCell(cell, null, false, false);
	}
	public virtual bool RemoveCage()
	{
		if (cage)
		{
			// Plays the wood cage sound and particles, then destroys the cage child; returns false
			// when there was no cage.
			SoundUtils.PlaySound(SoundFxManager.instance.DestroyWoodCage, 1f);
			UnityEngine.Object.Instantiate(GamePrefabs.instance.starParticles, transform.position, UnityEngine.Quaternion.identity);
			UnityEngine.Object.Destroy(cageObject);
			cage = false;
			return true;
		}
		return false;
	}
	public void AddCage()
	{
		cageObject = NGUITools.AddChild(gameObject, GamePrefabs.instance.cage);
		cage = true;
	}
	public virtual void ActivateOne()
	{
	}
	public bool CanBeActivatedOne()
	{
		return !cage && CanBeActivatedInternal();
	}
	public virtual bool CanBeActivatedInternal()
	{
		return false;
	}
	public bool IsX2()
	{
		return x2;
	}
}
