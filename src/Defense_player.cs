/*
 * Drives one defensive piece through buying, dragging, placing and route drawing. A press on an
 * affordable palette icon charges its value, spawns a clone and tags the clone "D_Active". While
 * dragging is enabled, FixedUpdate moves the piece under the mouse. On release, placement snaps it
 * to the table or destroys it with a refund. Update then turns mouse movement into a Bézier route,
 * capped by maxPathLength, on the shared LineRenderer.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Defense_player : MonoBehaviour {


	public bool isDrawingLine;
	private Transform clone;
	public float playerValue;
	public float maxPathLength;
	private GameObject Table;
	public float lineWidth;
	public float timeClickThreshold;
	public float iconSetY;
	public float iconDraggingY;
	public string playerType;
	public Vector3[] path;
	public Color lineC1;
	public Color lineC2;
	public List<Vector3> linePoints;
	Vector3 routeEndPoint;
	bool canMove;
	bool isLineLimitReached;
	bool clicked ;
	bool isClone;
	float pressTime = 0;
	public float glow=0;
	public int glowDir = 1;

	/// <summary>
	/// Field defaults; values serialized on the prefab replace them after construction.
	/// </summary>
	public Defense_player(){
		this.lineWidth = 2f;
		this.iconSetY = 3f;
		this.iconDraggingY = 8f;
		this.lineC1 = Color.yellow;
		this.lineC2 = Color.yellow;
		this.glowDir = 1;
	}
	public virtual void Start (){
		setPlayerColors((int)GameState.currentPlayer);
		this.rigidbody.useGravity = false;
		// A trigger collider lets the mouse hit the piece without physical contact.
		this.rigidbody.collider.isTrigger = true;
		if(object.ReferenceEquals(this.linePoints, null)) {
			this.linePoints = new List<Vector3>();
		}
		// Takes the first object tagged "Table"; this throws if there is none.
		this.Table = GameObject.FindGameObjectsWithTag("Table")[0];
		
		LineRenderer lineRenderer = (LineRenderer) GetComponent(typeof(LineRenderer));
		if (lineRenderer == null)
			lineRenderer = (LineRenderer) gameObject.AddComponent(typeof(LineRenderer));
		
		lineRenderer.material = new Material (Shader.Find("Particles/Additive"));
		lineRenderer.SetColors(lineC1, lineC2);
		lineRenderer.SetWidth(lineWidth, lineWidth);
		
		

		
		
	}

	/// <summary>
	/// Rebuilds an already placed piece from stored data: it becomes a purchased clone and redraws
	/// its route from the "linepoints" list.
	/// </summary>
	public virtual void  initalizeFromPosition (Hashtable newPlayer){
		this.tag = "D_Purchased";
		this.isClone = true;
		this.linePoints = (List<Vector3>)newPlayer["linepoints"];

		LineRenderer lineRenderer = (LineRenderer) GetComponent(typeof(LineRenderer));
		if (lineRenderer == null)
			lineRenderer = (LineRenderer) gameObject.AddComponent(typeof(LineRenderer));

		drawRouteLine();
	}

	public virtual Vector3 getInitialPosition (){
		return transform.position;
	}	



	public virtual void FixedUpdate (){
		dragObject();
	}

	public virtual void Update (){

		// Glow moves at one unit per second and reverses at 0.75 and 0.25, so the active piece and
		// its line pulse about every half second.
		this.glow+= Time.deltaTime*this.glowDir;
		if(this.glow>=.75f)
			this.glowDir=-1;
		else if(this.glow<=.25f)
			this.glowDir=1;
		var lineRenderer = (LineRenderer)this.GetComponent(typeof(LineRenderer));
		if(this.tag == "D_Active") {
			var tempColor = Color.white;
			tempColor.a = this.glow;
			this.renderer.material.SetColor("_Color",tempColor);
			lineC1.a=glow;
			lineC2.a=glow;
			
		}
		else  {
			this.renderer.material.SetColor("_Color",Color.white);
			lineC1.a=1;
			lineC2.a=1;
		}
		lineRenderer.SetColors(lineC1, lineC2);
		var playerRendererMat= (MeshRenderer)this.GetComponent(typeof(MeshRenderer));
		// Puts the piece's material one render queue step after the line, so the piece is drawn
		// over its route.
		playerRendererMat.materials[0].renderQueue = lineRenderer.materials[0].renderQueue + 1;
		this.dragPositionLine(Input.mousePosition);
		// A press that is still within timeClickThreshold seconds makes the piece active again and
		// wipes its route, so a quick tap restarts drawing.
		if(this.clicked ) {
			if(Time.time - this.pressTime <= this.timeClickThreshold) {
				this.tag = "D_Active";
				this.clearLine();
			}
		}

		// Clones skip the affordability tint, which applies only to palette icons.
		if (this.isClone )
		{		
			return; 	
		}

		int value = GameState.instance.getProjectedDefensivePurchasePoints((int)playerValue);

		if (value < 0) {

			this.renderer.material.color = Color.gray;
		}
		else {
			this.renderer.material.color = Color.white;
		}
	}

	public virtual void OnMouseDown (){
		Defense_GUI dguiObject = (Defense_GUI)Camera.main.GetComponent(typeof(Defense_GUI));
		// Presses are ignored while the GUI menu or quit popup is showing.
		if(dguiObject.isMenuOpen) {
			return;
		}
		QuitPopup qguiObject = (QuitPopup)Camera.main.GetComponent(typeof(QuitPopup));
		if(qguiObject.enabled) {
			return;
		}

		this.clearLine();
		this.pressTime = Time.time;
		// A palette icon buys and spawns a copy; an existing clone is picked up again instead.
		if (!this.isClone )
		{		
			this.createClone();
		}
		else  {
			this.enableObjectDragging();
		}
	}

	public virtual void OnMouseUp (){
		// Restores the collider that createClone turned off on the palette icon.
		transform.collider.enabled = true;
		Defense_GUI dgui = (Defense_GUI)GameObject.FindObjectOfType(typeof(Defense_GUI));
		if (this.isClone )
		{		
			dgui.callChalkHit();
		}
		if (this.isClone )
		{		
			this.finishPlacement();
		}
		else if (this.clone != null )
		{		
			var player = (Defense_player)this.clone.GetComponent(typeof(Defense_player));
			player.finishPlacement();
		}
		

	}

	public virtual void destroyClone (){
		// Passing the negated value refunds the purchase.
		GameState.instance.defensivePlayerPurchased((int)(-this.playerValue));
		this.clearLine();
		Destroy(this.transform.gameObject);
	}

	public virtual void createClone (){
		int value = GameState.instance.getProjectedDefensivePurchasePoints((int)playerValue);
		
		// A negative projected balance cancels the purchase and nothing is spawned.
		if (value < 0) {
			clicked = false;
		}
		else {

			GameState.instance.defensivePlayerPurchased((int)playerValue);
			// The icon's collider is turned off while the clone is dragged, and the clone gets a
			// solid, non-trigger collider.
			transform.collider.enabled = false;
			this.clone = (Transform)Instantiate(this.transform, transform.position, this.transform.rotation);
			this.clone.collider.enabled = true;
			this.clone.rigidbody.useGravity = false;
			this.clone.collider.isTrigger = false;
		
			var player = (Defense_player)this.clone.GetComponent(typeof(Defense_player));
			player.enableObjectDragging();
			player.isClone = true;
			this.clone.tag = "D_Active";
		}
	}

	public virtual void enableObjectDragging (){
		// Only one piece may be active: every other "D_Active" object is refunded and destroyed
		// before this one can move.
		GameObject[] selected =  GameObject.FindGameObjectsWithTag("D_Active");
		for(int i = 0, len = selected.Length; i < len; i++) {
			if(selected[i].transform != this.transform) {
				GameState.instance.defensivePlayerPurchased(-(int)((Defense_player)selected[i].GetComponent(typeof(Defense_player))).playerValue);
				Object.Destroy(selected[i]);
			}
		}
		this.canMove = true;
		this.clicked = true;
	}

	public virtual void dragObject (){
		if(!this.canMove) {
			return; 
		}
		
		Vector3 mousePos = Input.mousePosition;
		// The depth is the camera's height above the piece, which maps the mouse onto the piece's
		// horizontal plane for a downward-looking camera.
		Vector3 newPos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y,Camera.main.transform.position.y - this.transform.position.y));
		// Lifts the piece to the dragging height (8 by default) above its set height (3).
		newPos.y = this.iconDraggingY;
		rigidbody.MovePosition(newPos);
	
	}

	public virtual void finishPlacement (){
		// The route is locked or cleared before the piece drops to iconSetY. routeEndPoint keeps
		// the height the piece had while dragged.
		if(this.isActive()) {
			this.lockPositionLine();
		}
		this.routeEndPoint = this.transform.position;
		this.clicked = false;

		RaycastHit hit;

		Vector3 position = this.transform.position;
		position.y = this.iconSetY;
		this.transform.position = position;
		// A downward ray from the set height must hit the table's tag; if not, the clone is
		// refunded and destroyed.
		if (!Physics.Raycast(this.transform.position, new Vector3(0, -1, 0), out hit, Mathf.Infinity) || hit.collider.CompareTag(this.Table.tag) == false)
		{		//this prevents the player from being placed somewhere off the table; it basically becomes a piece of garbage		
			this.destroyClone();
		}
		this.canMove = false;
		
	}

	public virtual bool isActive (){
		return this.tag == "D_Active";
	}

	public virtual void lockPositionLine (){
		// With the default iconSetY of 3 the path holds three samples per control point. A single
		// point (3 samples) is cleared, while two or more points (6 or more samples) keep the
		// route and mark the piece purchased.
		if(this.path.Length > 3) {
			this.tag = "D_Purchased";
			var dgui = (Defense_GUI)GameObject.FindObjectOfType(typeof(Defense_GUI));
			dgui.callChalkDrag();
		}
		else {
			this.clearLine();
		}
	}

	/// <summary>
	/// Tests only the origin corner of possiblyOutside. For example, origin (5,5) inside a box at
	/// (0,0) sized 10×10 returns false even if the rect's width sticks out.
	/// </summary>
	public virtual bool rectOutsideRect (Rect possiblyOutside,Rect boundaryBox){
		bool outside = possiblyOutside.x < boundaryBox.x;
		if(!outside) {
			outside = possiblyOutside.y < boundaryBox.y;
		}
		if(!outside) {
			outside = possiblyOutside.x > boundaryBox.x + boundaryBox.width;
		}
		if(!outside) {
			outside = possiblyOutside.y > boundaryBox.y + boundaryBox.height;
		}
		return outside;
	}


	public virtual void clearLine (){
		this.linePoints.Clear();
		// A length of 0 makes MakeSmoothCurve return an empty array, so path is reset to no
		// points.
		this.path = this.MakeSmoothCurve(this.linePoints, 0,this.iconSetY);
		this.isDrawingLine = false;
		this.isLineLimitReached = false;
		LineRenderer lineRenderer = (LineRenderer) this.GetComponent(typeof(LineRenderer));
		lineRenderer.SetVertexCount(0);
	}

	public virtual void dragPositionLine (Vector3 mousePos){
		if(!this.isActive()) {
			return;
		}
		if(this.isDrawingLine && !this.isLineLimitReached) {
			// The piece's own position is added once as the route start, and then the mouse point
			// is added on every frame.
			if (!this.linePoints.Contains(this.transform.position))
			{		
				this.linePoints.Add(this.transform.position);
			}
			Vector3 newPos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y,Camera.main.transform.position.y - this.routeEndPoint.y));
			this.linePoints.Add(newPos);
			
		}
		this.drawRouteLine();
	}

	public virtual void drawRouteLine (){
		LineRenderer lineRenderer = (LineRenderer) this.GetComponent(typeof(LineRenderer));
		int numRenderedPoints = this.linePoints.Count;
		float distance = 0;
		if(this.linePoints.Count > 1) {
			for (int i = 1; i < this.linePoints.Count; i++)
			{		
				float distAlongX = Mathf.Abs(this.linePoints[i - 1].x - this.linePoints[i].x);
				float distAlongZ = Mathf.Abs(this.linePoints[i - 1].z - this.linePoints[i].z);
				distance = distance + Mathf.Sqrt(distAlongX * distAlongX + distAlongZ * distAlongZ);
				// The running XZ length is compared with maxPathLength squared. Past that, the
				// rendered point count is cut and further points stop being added.
				if(distance < this.maxPathLength * this.maxPathLength) {
					continue;	
				}
				else  {
					numRenderedPoints = i;
					lineRenderer.SetVertexCount(numRenderedPoints);
					this.isLineLimitReached = true;
				}
			}
		}

		// Passes iconSetY as the smoothness, which sets how many curve samples each control point
		// gets.
		path = MakeSmoothCurve(linePoints, numRenderedPoints,this.iconSetY);
		if (this.path.Length > 0) {
			lineRenderer.SetVertexCount(this.path.Length);
			
			for (int i = 0; i < this.path.Length; i++)
			{
				lineRenderer.SetPosition(i, this.path[i]);
			}
		}
	}
	//Make Smooth Line From Mouse Points, Using Math from Bézier

	public virtual Vector3[] MakeSmoothCurve (List<Vector3> arrayToCurve,int pointsLength,float smoothness){
		List<Vector3> points = null;
		Vector3[] curvedPoints = null;
		int pointsWanted = 0;
		// Smoothness below 1 is raised to 1.
		if (!(smoothness >= 1.0F))
			smoothness = 1.0F;

		// For example, 4 points with smoothness 3 give pointsWanted 11, so there are 12 samples at
		// t = 0/11 … 11/11.
		pointsWanted = pointsLength * Mathf.RoundToInt (smoothness) - 1;
		curvedPoints = new Vector3[pointsWanted + 1];

		float t = 0.0F;
		for (int pointInTimeOnCurve = 0;pointInTimeOnCurve < pointsWanted + 1; pointInTimeOnCurve++) {
			t = Mathf.InverseLerp (0, pointsWanted, pointInTimeOnCurve);
			// Each sample starts from a fresh copy because the de Casteljau steps below overwrite
			// the list in place.
			points = new List<Vector3>(arrayToCurve);

			// Repeated linear interpolation of neighbouring points over the first pointsLength
			// points leaves the curve point at t in points[0].
			for (int j = pointsLength - 1; j > 0; j--) {
				for (int i = 0; i < j; i++) {
					points [i] = (1 - t) * points [i] + t * points [i + 1];
				}
			}

			curvedPoints [pointInTimeOnCurve] = points [0];

		}
		
	
		return curvedPoints;
	}

	public virtual void setPlayerColors (int playerNum){
		// Reads GameState.currentPlayer rather than the playerNum argument. For player two, it
		// swaps in a texture chosen by matching the object's exact name.
		if(GameState.currentPlayer == Player.PlayerTwo) {
			if(this.name == "Defense_BaconBack_prefab") {
			
				this.renderer.material.mainTexture = (Texture)Resources.Load("baconback_blue");
			}
			else if(this.name == "Defense_Flyer_prefab") {
			
				this.renderer.material.mainTexture = (Texture)Resources.Load("fizzyflyer_blue");
			}
			else if(this.name == "Defense_Safety_prefab") {
			
				this.renderer.material.mainTexture = (Texture)Resources.Load("sausagesafety_blue");
			}
			else if(this.name == "Defense_Tackle_prefab") {
			
				this.renderer.material.mainTexture = (Texture)Resources.Load("originaltackle_blue");
			}
			else if(this.name == "Defense_WingMan_prefab") {
			
				this.renderer.material.mainTexture = (Texture)Resources.Load("wingman_blue");
			}
		
		}
	}
}
