/*
 * Builds a ribbon mesh behind the moving object each frame, with an edge collider along its centre
 * line and a brief polygon collider when the path crosses itself. Update adds a left/right vertex
 * pair whenever the object has moved far enough. It then trims pairs older than lineTime or beyond
 * the length cap nowLineLength, and rebuilds the mesh. Three linked lists keep the newest entry at
 * First, and centerPositions holds one more entry than each side list because its first point is
 * seeded before any pair exists. Awake needs M_DataManager.Instance ready, since the arrow level
 * sets the material, length cap and lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZennoVia.EnumList;

public class TrailRendererWith2DCollider : MonoBehaviour
{

    MeshRenderer                lineMeshRenderer;
    public Material[]           materialList;

    /// <summary>
    /// Cap on the total centre-line length, set in Awake from the arrow level; level 20 gives 10 +
    /// 20 × 0.1 = 12 units.
    /// </summary>
    private float               nowLineLength;
    private float               lineLength;
    /// <summary>
    /// Seconds a vertex pair may live before TryRemoveVertices drops it; level 20 gives 0.8 + 20 ×
    /// 0.008 = 0.96.
    /// </summary>
    private float               lineTime;

    private Material            trailMaterial;
    public bool                 pausing;
    private Transform           trans;
    private Mesh                mesh;
    /// <summary>
    /// Edge collider on the generated Trail object, following the centre points; separate from the
    /// polygon collider, which only fills closed loops.
    /// </summary>
    private EdgeCollider2D      collider;
    private PolygonCollider2D   polyCollider;

    /// <summary>
    /// All three lists grow at the front and are trimmed at the back in step, so the same index in
    /// each refers to the same moment.
    /// </summary>
    private LinkedList<Vector3> centerPositions;
    private LinkedList<Vertex>  leftVertices;
    private LinkedList<Vertex>  rightVertices;

    /// <summary>
    /// Keeps the centre it came from and a unit offset direction, so its width can be changed later
    /// without recomputing which side it is on.
    /// </summary>
    class Vertex
    {
        Vector3 centerPosition;
        Vector3 derivedDirection;
        float   creationTime;

        public Vertex (Vector3 position, Vector3 centerPosition, Vector3 derivedDirection)
        {
            Position                = position;
            this.centerPosition     = centerPosition;
            this.derivedDirection   = derivedDirection;
            // Time.time is scaled game time, so TimeAlive stops advancing while timeScale is zero.
            creationTime            = Time.time;
        }

        public Vector3 Position { get; private set; }

        public float TimeAlive
        {
            get
            {
                return Time.time - creationTime;
            }
        }

        /// <summary>
        /// Takes half the full width, since the vertex sits that far from the centre on its own
        /// side.
        /// </summary>
        public void AdjustWidth(float width)
        {
            Position = centerPosition + derivedDirection * (width);
        }
    }

    public float lifeTime           = 1;
    public float changeTime         = 0.5f;

    public float widthStart         = 1;
    public float widthEnd           = 1;

    public float vertexDistanceMin  = 0.1f;

    /// <summary>
    /// Crossed with the movement direction to find the side offset, so it must not point along the
    /// motion.
    /// </summary>
    public Vector3 renderDirection  = new Vector3(0, 0, -1);

    public bool colliderIsTrigger   = true;
    public bool colliderEnabled     = true;

    // 줄 색깔을 바꾸고 싶다.
    public void ChangeTrailMaterial(Material material)
    {
        trailMaterial               = material;
    }

    // 트리거가 킬인가 아니요 인가!!!!!
    public void ChangeColliderTrigger(bool isTrigger)
    {
        // Changes only the edge collider; the polygon collider keeps the trigger setting it got in
        // Awake.
        colliderIsTrigger           = isTrigger;
        collider.isTrigger          = isTrigger;
    }

    public void ChangeColliderEnabled(bool enabled)
    {
        // The stored flag is also checked in SetMesh and the loop step before any collider is
        // switched back on.
        colliderEnabled             = enabled;
        collider.enabled            = enabled;          // 이걸 false하면 collider에 딱 가져다 대도 무적
    }

    public void ChangeLineMaterial()
    {
        // Picks the skin by arrow level: below changeMaxLevel each block of changeSkinLevelGap
        // levels has its own entry (level 27 → index 2). From maxLevel up it uses the last entry
        // (index 5), and in between the next-to-last (level 55 → index 4). materialList needs at
        // least arrowCount entries.
        int     nowArrowLev         = M_DataManager.Instance.dbUser.nowArrowLevel;
        int     changeSkin          = nowArrowLev / SettingVar.changeSkinLevelGap;

        if (nowArrowLev < SettingVar.changeMaxLevel)
        {
            trailMaterial           = materialList[changeSkin];
        }
        else if(nowArrowLev >= SettingVar.maxLevel)
        {
            trailMaterial           = materialList[SettingVar.arrowCount - 1];
        }
        else
        {
            trailMaterial           = materialList[SettingVar.arrowCount - 2];
        }

        lineMeshRenderer.material = trailMaterial;
    }

    private void InitEventListener()
    {
        // Without this registration the reward event never resets the line.
        M_EventManager.Instance.AddListener(EVENT_TYPE.VIDEO_REWARD_DOT_OBJECT_AFTER, OnEvent);
    }

    public void    OnEvent(EVENT_TYPE eventType, Component sender, object param = null)
    {
        switch (eventType)
        {
            case ZennoVia.EnumList.EVENT_TYPE.VIDEO_REWARD_DOT_OBJECT_AFTER:
                OnVideoRewardDotObjectAfter();
                break;
        }
    }

    private void OnVideoRewardDotObjectAfter()
    {
        // Clears the lists in place and reseeds one centre at the current position, so the
        // one-extra-centre rule holds; the edge collider is hidden so the old path stops
        // colliding.
        centerPositions.Clear();
        leftVertices.Clear();
        rightVertices.Clear();

        mesh.Clear();
        collider.enabled = false;

        centerPositions.AddFirst(trans.position);
    }

    void Start()
    {
        InitEventListener();
    }

    // PolygonCollider2D만 위에 Collider 가지고 놀 수 있어
    // SetPath -> PolygonCollider2D만 사용 가능하다.
    private void Awake()
    {
        // The mesh and edge collider live on a new object created without a parent, so moving this
        // transform does not drag the drawn line with it.
        GameObject  obj         = new GameObject("Trail", typeof(MeshRenderer), typeof(MeshFilter), typeof(EdgeCollider2D));
        // Separate object for the loop-fill polygon collider, tagged RedCollider, apart from the
        // Line tag on the trail object.
        GameObject  polyObj     = new GameObject("PolyObject", typeof(PolygonCollider2D));
        polyObj.tag             = "RedCollider";
        this.mesh               = obj.GetComponent<MeshFilter>().mesh = new Mesh();

        // Same level-to-material rule as ChangeLineMaterial.
        int     nowArrowLev     = M_DataManager.Instance.dbUser.nowArrowLevel;
        int     changeSkin      = nowArrowLev / SettingVar.changeSkinLevelGap;

        if (nowArrowLev < SettingVar.changeMaxLevel)
        {
            trailMaterial       = materialList[changeSkin];
        }
        else if (nowArrowLev >= SettingVar.maxLevel)
        {
            trailMaterial       = materialList[SettingVar.arrowCount - 1];
        }
        else
        {
            trailMaterial       = materialList[SettingVar.arrowCount - 2];
        }

        lineMeshRenderer                = obj.GetComponent<MeshRenderer>();
        lineMeshRenderer.material       = trailMaterial;
        obj.tag                         = "Line";
        polyCollider                    = polyObj.GetComponent<PolygonCollider2D>();

        polyCollider.isTrigger          = colliderIsTrigger;

        collider                        = obj.GetComponent<EdgeCollider2D>();
        collider.isTrigger              = colliderIsTrigger;
        polyCollider.SetPath(0, null);      // Path => auto로 되어 있어서 자동으로 생성해주지만 0으로 만들어 주며 자동으로 만들어진게 사라진다고 생각하면 된다.

        trans                           = transform;

        centerPositions                 = new LinkedList<Vector3>();
        // Seeds the first centre so TryAddVertices has a point to measure from;
        // centerPositions.First must not be null there.
        centerPositions.AddFirst(trans.position);

        leftVertices                    = new LinkedList<Vertex>();
        rightVertices                   = new LinkedList<Vertex>();
        
        // Stays off until SetMesh finds a self-crossing.
        polyCollider.enabled            = false;
            
        nowLineLength                   = (SettingVar.firstLineLength + M_DataManager.Instance.dbUser.nowArrowLevel * SettingVar.lineLengthUp);
        lineTime                        = (SettingVar.firstLineTime + M_DataManager.Instance.dbUser.nowArrowLevel * SettingVar.lineTimeUp);
    }

    public void DeleteLine()
    {

        // Unlike the reward handler, this replaces the lists with new ones, but leaves the same
        // single-centre, empty-sides state.
        centerPositions             = new LinkedList<Vector3>();
        centerPositions.AddFirst(trans.position);

        leftVertices                = new LinkedList<Vertex>();
        rightVertices               = new LinkedList<Vertex>();

        mesh.Clear();
        collider.enabled            = false;
        SetMesh();
    }

    public void TutorialLineAdjust(bool isTutorial)
    {
        // The tutorial fixes the lifetime at 1.3 s; otherwise the level-based value from Awake is
        // restored.
        if(isTutorial)
        {
            lineTime                = 1.3f;
        }

        else
        {
            lineTime                = SettingVar.firstLineTime + M_DataManager.Instance.dbUser.nowArrowLevel * SettingVar.lineTimeUp;

        }
    }

    void Update()
    {
        // The single | runs both methods every frame, so old pairs are trimmed even on frames
        // where one is added. The mesh is rebuilt only if either changed something, and nothing
        // runs while pausing is set.
        if (!pausing && (TryAddVertices() | TryRemoveVertices()))
        {
            // With equal start and end widths the side vertices never need moving.
            if (widthStart != widthEnd)
            {
                SetVertexWidths();
            }

            SetMesh();
        }
    }

    bool TryAddVertices()
    {
        bool vertexAdded = false;

        // Compares squared distances to avoid a square root; the object must move more than
        // vertexDistanceMin from the newest centre before a new pair is added.
        if ((centerPositions.First.Value - trans.position).sqrMagnitude > vertexDistanceMin * vertexDistanceMin)       // 원점에 최소한  vertexDistanceMin 넘는 곳에서 시작
        {
            Vector3 dir                     = (trans.position - centerPositions.First.Value).normalized;

            // With renderDirection (0,0,-1) and movement along +x, perp is (0,-1,0), so with
            // widthStart 1 the left vertex lands 0.5 above the centre and the right 0.5 below.
            Vector3 perp                    = Vector3.Cross(renderDirection, dir);

            Vector3 left                    = trans.position + (perp * -widthStart * 0.5f);
            Vector3 right                   = trans.position + (perp * widthStart * 0.5f);

            leftVertices.AddFirst(new Vertex(left, trans.position, (left - trans.position).normalized));
            rightVertices.AddFirst(new Vertex(right, trans.position, (right - trans.position).normalized));

            centerPositions.AddFirst(trans.position);
            
            vertexAdded                     = true;

        }
        return vertexAdded;
    }
    
    bool TryRemoveVertices()
    {
        bool vertexRemoved                  = false;
        
        // Pairs are created together, so the oldest left vertex's age stands for the whole oldest
        // pair; one entry is removed from each list per step.
        LinkedListNode<Vertex> vertex       = leftVertices.Last;

        while (vertex != null && vertex.Value.TimeAlive > lineTime)
        {
            leftVertices.RemoveLast();
            vertex                          = leftVertices.Last;

            rightVertices.RemoveLast();
            centerPositions.RemoveLast();

            vertexRemoved                   = true;
        }

        // Recomputes the full centre-line length, from newest to oldest, on each call.
        lineLength                          = 0;

        LinkedListNode<Vector3> before      = centerPositions.First;
        LinkedListNode<Vector3> after       = before.Next;

        // Stops with after on the last node and before on its predecessor, ready for the backward
        // trim below; the final segment is added separately.
        while (after != centerPositions.Last && after != null)
        {
            lineLength                      += Vector3.Distance(before.Value, after.Value);

            before                          = before.Next;
            after                           = after.Next;
        }

        if (after != null)
        {
            lineLength                      += Vector3.Distance(before.Value, after.Value);
        }

        // Drops the oldest points while the total exceeds nowLineLength, subtracting each removed
        // segment. With a cap of 12 and a total of 12.3 whose last segment is 0.5, one pair is
        // removed, leaving 11.8.
        while (lineLength > nowLineLength && after != null)
        {
            lineLength                      -= Vector3.Distance(before.Value, after.Value);

            before                          = before.Previous;
            after                           = after.Previous;

            leftVertices.RemoveLast();
            rightVertices.RemoveLast();
            centerPositions.RemoveLast();

            vertexRemoved                   = true;
        }
        return vertexRemoved;
    }
    
    void SetVertexWidths()
    {
        // Changes each pair's width linearly after it passes changeTime. With widthStart 1,
        // widthEnd 0.5, lifeTime 1 and changeTime 0.5, a pair alive 0.75 s gets 1 − 0.5 × (0.25 /
        // 0.5) = 0.75, each side 0.375 from the centre. Younger pairs keep their creation width.
        LinkedListNode<Vertex> left     = leftVertices.First;
        LinkedListNode<Vertex> right    = rightVertices.First;

        float range                     = widthStart - widthEnd;
        float changeTimeA               = lifeTime - changeTime;

        while (left != null)
        {
            Vertex vertexLeft           = left.Value;
            Vertex vertexRight          = right.Value;

            if (vertexLeft.TimeAlive > changeTime)
            {
                float width             = widthStart - range * ((vertexLeft.TimeAlive - changeTime) / changeTimeA);
                float halfWidth         = width * 0.5f;

                vertexLeft.AdjustWidth(halfWidth);
                vertexRight.AdjustWidth(halfWidth);
            }
                left                    = left.Next;
                right                   = right.Next;
        }
    }

    void OnMakePolyCollider(Vector2 colPos)
    {
        List<Vector2> polyPositions     = new List<Vector2>();

        LinkedListNode<Vector3> vertex  = centerPositions.First;

        for (LinkedListNode<Vector3> position = vertex.Next; position != centerPositions.Last; position = position.Next)
        {
            float   touchPosCheckDistance   = 0.5f;

            Vector2 startLinePos            = vertex.Value - position.Value;
            Vector2 colVec                  = colPos - (Vector2)position.Value;

            Vector2 checkPosition           = (Vector2)position.Value + Vector2.Dot(startLinePos.normalized, colVec) * startLinePos.normalized;

            if((checkPosition - colPos).magnitude <= touchPosCheckDistance)
            {
                break;
            }

            polyPositions.Add(vertex.Value);
            vertex                  = vertex.Next;
        }

            if (colliderEnabled)
            {
                polyCollider.SetPath(0, polyPositions.ToArray());
            }

            polyCollider.enabled    = colliderEnabled;
            StartCoroutine(MakePolyCollider());
    }

    /// <summary>
    /// Keeps the polygon collider on for only 0.1 s of scaled time after a loop closes.
    /// </summary>
    public IEnumerator MakePolyCollider()
    {
        yield return new WaitForSeconds(0.1f);

        polyCollider.enabled = false;
    }

    void MakePolyCollider(LinkedListNode<Vector3> colPos, Vector2 firstVec)
    {
        // Walks from the crossing node back toward the newest end, collecting points until it
        // meets a node whose 2D position equals firstVec. That node is left out, and the points
        // gathered outline the closed loop.
        LinkedListNode<Vector3> vertex  = colPos;
        List<Vector2> polyPositions     = new List<Vector2>();

        while ((Vector2)vertex.Value != firstVec)
        {
            polyPositions.Add(vertex.Value);
            vertex                      = vertex.Previous;
        }

        // The path is replaced only while colliders are enabled; either way the enabled flag
        // follows colliderEnabled, and the coroutine later turns it off.
        if(colliderEnabled)
        {
            polyCollider.SetPath(0, polyPositions.ToArray());
        }

            polyCollider.enabled        = colliderEnabled;
            StartCoroutine(MakePolyCollider());
    }

    void SetMesh()
    {
        // Needs at least two centres, that is, one vertex pair.
        if (centerPositions.Count < 2)
        {
            return;
        }

        Vector3[] newVertices           = new Vector3[centerPositions.Count * 2];
        Vector2[] newUV                 = new Vector2[centerPositions.Count * 2];
        int[] newTriangles              = new int[(centerPositions.Count - 1) * 6];

        Vector2[] colliderPoints        = new Vector2[centerPositions.Count];

        LinkedListNode<Vertex> left     = leftVertices.First;
        LinkedListNode<Vertex> right    = rightVertices.First;

        LinkedListNode<Vector3> center  = centerPositions.First;

        // Age gap between the oldest and newest pair; each pair's texture u is its age divided by
        // this gap, so u grows toward the tail.
        float lifeTimeCalc              = leftVertices.Last.Value.TimeAlive - leftVertices.First.Value.TimeAlive;

        for (int i = 0; i < centerPositions.Count; i++)
        {
            // The edge collider follows every centre point, including the newest one at the
            // object's position.
            colliderPoints[i]           = center.Value;
            center                      = center.Next;
        }

        for (int i = 0; i < leftVertices.Count; i++)
        {
            Vertex vertexLeft           = left.Value;
            Vertex vertexRight          = right.Value;

            int vertIndex               = i * 2;

            newVertices[vertIndex]      = vertexLeft.Position;
            newVertices[vertIndex + 1]  = vertexRight.Position;

            float time                  = vertexLeft.TimeAlive / lifeTimeCalc;

            newUV[vertIndex]            = new Vector2(time, 0);
            newUV[vertIndex + 1]        = new Vector2(time, 1);

            // Each pair after the first is joined to the previous one by two triangles; for i = 1
            // they are (0,1,3) and (0,3,2), covering the quad between pairs 0 and 1.
            if (i > 0)
            {
                int triIndex            = (i - 1) * 6;

                newTriangles[triIndex]      = vertIndex - 2;
                newTriangles[triIndex + 1]  = vertIndex - 1;
                newTriangles[triIndex + 2]  = vertIndex + 1;
                newTriangles[triIndex + 3]  = vertIndex - 2;
                newTriangles[triIndex + 4]  = vertIndex + 1;
                newTriangles[triIndex + 5]  = vertIndex;

            }

            left                    = left.Next;
            right                   = right.Next;
        }

        // Clearing first lets vertex and triangle arrays of a new size be assigned without index
        // mismatches against the old data.
        mesh.Clear();

        mesh.vertices               = newVertices;
        mesh.uv                     = newUV;

        mesh.triangles              = newTriangles;

        if (colliderEnabled)
        {
            collider.points         = colliderPoints;
            collider.enabled        = true;
        }

        // The newest segment is tested against each older segment starting two steps away, which
        // skips the adjacent segment that shares a point. On the first crossing, the enclosed
        // points become the polygon collider's outline.
        if (centerPositions.Count >= 4)
        {
            Vector2 startLinePos1       = centerPositions.First.Value;
            Vector2 startLinePos2       = centerPositions.First.Next.Value;

            LinkedListNode<Vector3> startLoop = centerPositions.First.Next.Next;
            for (LinkedListNode<Vector3> checkPos = startLoop.Next; checkPos != null; checkPos = checkPos.Next)
            {
                if (IsCross(startLinePos1, startLinePos2, startLoop.Value, checkPos.Value))
                {
                    MakePolyCollider(startLoop, startLinePos1);
                    break;
                }

                startLoop               = startLoop.Next;
            }
        }
    }
    // 외적 체크
    float direction(Vector2 A, Vector2 B, Vector2 C)
    {
        // Orientation of C against the line A→B, from the sign of the cross product: with A(0,0)
        // and B(1,0) it gives 1 for C(0,-1) and -1 for C(0,1). For collinear C it returns 0 when A
        // equals B or C lies within AB's length, -1 when C is behind A, and 1 when C is past B.
        float sa, sb, sc, sd, temp;

        temp = 0;
        sa = B.x - A.x;
        sc = B.y - A.y;
        sb = C.x - A.x;
        sd = C.y - A.y;

        if (((sa) * (sd)) < ((sc) * (sb)))
            temp = 1;

        if (((sa) * (sd)) > ((sc) * (sb)))
            temp = -1;

        if (((sa) * (sd)) == ((sc) * (sb)))
        {
            if (sa == 0 && sc == 0)    // 0의 벡터들 예를 들어 (0,0)-(0,0)또는 점들이 같은 위치에 있는 경우 => default
                temp = 0;
            else if (((sa) * (sb)) < 0 || ((sc) * (sd)) < 0)  // A에서 B로 갈때 C와 D가 직선 밖에 있는 경우
                temp = -1;
            else if (((sa) * (sa)) + ((sc) * (sc)) >= ((sb) * (sb)) + ((sd) * (sd)))
                temp = 0;
            else
                temp = 1;
        }
        return temp;
    }

    bool IsCross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        // Segments AB and CD count as crossing when each segment's ends lie on opposite sides of
        // the other's line; a zero product, meaning touching, also counts.
        if ((direction(a, b, c) * direction(a, b, d) <= 0) && (direction(c, d, a) * direction(c, d, b) <= 0))
            return true;
        else
            return false;
    }

    Vector2 CrossDot(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
    {
        float x = ((a.x - a.y * b.x) * (c.x - d.x) - (a.x - b.x) * (c.x * d.y - c.y * d.x)) / (a.x - b.x) * (c.y - d.y) - (a.y - b.y) * (c.x - d.x);
        float y = ((a.x - a.y * b.x) * (c.y - d.y) - (a.y - b.y) * (c.x * d.y - c.y * d.x)) / (a.x - b.x) * (c.y - d.y) - (a.y - b.y) * (c.x - d.x);

        Vector2 v = new Vector2(x, y);
        return v;
    }
}
