/*
 * Keeps a flat list of top-level scene nodes plus derived lists (lights, measurements, world-space
 * lines, snap targets, snap-point nodes and display lists), which AddObject and RemoveObject fill
 * or empty by walking each node's children recursively. A cached bounding box covers the objects'
 * world bounds and the measurement endpoints, and it is rebuilt lazily when WorldBounds is read
 * after an add, remove, clear or BoundsChanged event sets the dirty flag. Operations that change
 * the scene run between SceneManager.GetRenderLock and ReleaseRenderLock, and they pass each
 * renderer in SceneManager.Renderers the display lists that came or went. Ray picking tests the
 * cached bounds first, then asks every object and keeps the nearest hit. Nodes flagged IsInternal
 * survive ClearScene and are not counted by Empty or SaveAsObject.
 */
using System;

using Brivelin.CyMath;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;
using Brivelin.CyUtil;

namespace App.Scene
{
    /// <summary>コアライブラリ用の SceneGraph クラスです。</summary>
    [Serializable]
    class SceneGraph : ISceneGraph
    {
        #region プライベート フィールド (Value Member)        
        /// <summary>シーンに登録されている SceneNode のリストを保持する変数。</summary>
        private SceneNodeList sceneObjects;
        /// <summary>シーンに登録されているライトの SceneNode のリストを保持する変数。</summary>
        private SceneNodeList sceneLights;
        /// <summary>
        /// シーンに登録されている 3 次元の<see cref="IMeasurement3DList">計測リスト</see>を保持する変数。</summary>
        private Measurement3DList sceneMeasures;
        /// <summary>
        /// シーンに登録されている 3 次元の<see cref="IColoredLine3List">線分リスト</see>を保持する変数。</summary>
        private ColoredLine3List sceneLines3D;
        /// <summary>スナップ対象のリストを保持する変数。</summary>
        private SceneNodeList snapTargets;
        /// <summary>ディスプレイリストのリストを保持する変数。</summary>
        private DisplayListList displayListList;
        /// <summary>スナップポイントを含んでいる SceneNode のリスト変数。</summary>
        private SceneNodeList snapPointObjects;
        /// <summary>共通バウンドを表すキャッシュ変数。</summary>
        private BoundingBox commonBounds;
        /// <summary>共通バウンドの再計算が必要かどうかを表すキャッシュ変数。</summary>
        private bool boundsDirty;
        /// <summary>ディスポーズのロックフラグ。</summary>
        private bool lockDispose;
        #endregion
        #region コンストラクタ・デストラクタ・クローン関係
        /// <summary>コンストラクタです。</summary>
        /// <remarks>新しい各リストをインスタンシエートします。</remarks>
        public SceneGraph()
        {
            // Every list starts empty. boundsDirty starts true so that the first WorldBounds read
            // runs UpdateBounds.
            sceneLights = new SceneNodeList();
            sceneObjects = new SceneNodeList();
            commonBounds = new BoundingBox();
            displayListList = new DisplayListList();
            sceneMeasures = new Measurement3DList();
            sceneLines3D = new ColoredLine3List();
            snapTargets = new SceneNodeList();
            snapPointObjects = new SceneNodeList();
            boundsDirty = true;
        }
        /// <summary>コピーコンストラクタです。source のデータを自身にコピーします。</summary>
        /// <param name="source">コピー元の SceneGraph オブジェクトを指定します。</param>
        public SceneGraph(SceneGraph source)
        {
            // These lists must exist before CopyValuesFrom runs, because it calls ClearScene and
            // AddObject, which read and change every one of them.
            sceneLights = new SceneNodeList();
            sceneObjects = new SceneNodeList();
            commonBounds = new BoundingBox();
            displayListList = new DisplayListList();
            sceneMeasures = new Measurement3DList();
            sceneLines3D = new ColoredLine3List();
            snapTargets = new SceneNodeList();
            snapPointObjects = new SceneNodeList();
            boundsDirty = true;

            // Only the source's Objects are re-added, and AddObject rebuilds the derived lists
            // from each node's subtree; the node instances themselves are shared with the source,
            // not duplicated.
            CopyValuesFrom(source);
        }
        #endregion
        #region プロパティ
        /// <summary>破棄をロックするかどうかを取得、設定します。</summary>
        public virtual bool LockDispose
        {
            get { return lockDispose; }
            set { lockDispose = value; }
        }
        /// <summary>ライト SceneNode のリストを取得します。</summary>
        public ISceneNodeList Lights
        {
            get { return sceneLights; }
        }
        /// <summary>シーンに登録されている SceneNode のリストを取得します。</summary>
        public ISceneNodeList Objects
        {
            // The list properties return the live fields. Changes made through them take effect
            // directly, without setting boundsDirty and without notifying renderers.
            get { return sceneObjects; }
        }
        /// <summary>ディスプレイリストのリストを取得します。</summary>
        public IDisplayListList DrawableObjects
        {
            // Holds the display lists of every node in each added subtree, not only those of the
            // top-level nodes.
            get { return displayListList; }
        }
        /// <summary>シーンに登録されている 3 次元計測のリストを取得します。</summary>
        public IMeasurement3DList Measures
        {
            get { return sceneMeasures; }
        }
        /// <summary>
        /// シーンに登録されている 3 次元の<see cref="IColoredLine3List">線分リスト</see>を取得します。</summary>
        public IColoredLine3List Lines3D
        {
            get { return sceneLines3D; }
        }
        /// <summary>スナップ対象のリストを取得します。</summary>
        public ISceneNodeList SnapTargets
        {
            get { return snapTargets; }
        }
        /// <summary>スナップポイントを含んでいる SceneNode のリストを取得します。</summary>
        public ISceneNodeList ObjectsWithSnapPoints
        {
            // Holds every node in an added subtree whose HasSnapPoints is true, while SnapTargets
            // holds only the top-level node of each such subtree.
            get { return snapPointObjects; }
        }
        /// <summary>共通バウンドを再計算します。</summary>
        private void UpdateBounds()
        {
            // Returns early while the cache is valid, so repeated reads cost nothing until
            // something sets boundsDirty again.
            if (!boundsDirty)
                return;

            // The box is emptied before it is rebuilt, so removed objects and moved measurements
            // stop counting.
            commonBounds.Reset();

            // Only top-level objects are added; a null node or a node with null WorldBounds is
            // skipped.
            foreach (ISceneNode ntmp in sceneObjects)
            {
                if (ntmp != null && ntmp.WorldBounds != null)
                    commonBounds.AddBounds(ntmp.WorldBounds);
            }

            // Measurement positions are local to their node, so each one is moved into world space
            // by that node's world matrix; for example, Position1 (1,0,0) on a node translated by
            // (5,0,0) adds the point (6,0,0).
            foreach (Measurement3D mtmp in sceneMeasures)
            {
                // An endpoint with no node is skipped, so a measurement attached at one end
                // contributes only that end.
                if (mtmp.Node1 != null)
                {
                    Vector3 nvt1 = mtmp.Position1.Transformed(mtmp.Node1.WorldTransform.Matrix);
                    commonBounds.AddPoint(nvt1.x, nvt1.y, nvt1.z);
                }

                if (mtmp.Node2 != null)
                {
                    Vector3 nvt2 = mtmp.Position2.Transformed(mtmp.Node2.WorldTransform.Matrix);
                    commonBounds.AddPoint(nvt2.x, nvt2.y, nvt2.z);
                }
            }

            // Cleared only after the full rebuild has finished.
            boundsDirty = false;
        }
        /// <summary>共通のバウンドを取得します。</summary>
        public IBounds WorldBounds
        {
            get
            {
                // The same commonBounds instance is returned every time, so anyone holding it sees
                // later rebuilds.
                if (boundsDirty)
                    UpdateBounds();

                return commonBounds;
            }
        }
        /// <summary>内部用以外の SceneNode が登録されていないかどうかを取得します。</summary>
        public bool Empty
        {
            get
            {
                // Null and internal nodes are ignored, so a scene that holds only internal nodes
                // reports true.
                foreach (ISceneNode ntmp in sceneObjects)
                {
                    if (ntmp != null && !ntmp.IsInternal)
                        return false;
                }

                return true;
            }
        }

        #endregion
        #region パブリック メソッド
        /// <summary>このシーングラフのコピーを作成して返します。</summary>
        /// <returns>シーングラフのインスタンスを返します。</returns>
        public virtual ISceneGraph Clone()
        {
            // The clone shares this graph's node instances through the copy constructor.
            return new SceneGraph(this);
        }
        /// <summary>指定したシーングラフからオブジェクトをこのシーングラフにコピーします。</summary>
        /// <param name="source">コピー元の値を持つシーングラフを指定します。</param>
        public void CopyValuesFrom(ISceneGraph source)
        {
            // A self-copy returns early; without that check, ClearScene would remove and dispose
            // this graph's own non-internal nodes before the loop read them, leaving the scene
            // empty.
            if (source == null)
                throw new BaseArgumentNullException("source");

            if (this == source)
                return;

            // ClearScene keeps internal nodes, and every source node is then added, internal ones
            // included, so an internal node present in both graphs ends up listed twice.
            ClearScene();

            foreach (ISceneNode ntmp in source.Objects)
            {
                AddObject(ntmp);
            }
        }
        /// <summary>このシーングラフの特性を指定したシーングラフにコピーします。</summary>
        /// <param name="destination">コピー先のシーングラフを指定します。</param>
        public virtual void CopyValuesTo(ISceneGraph destination)
        {
            if (destination == null)
                throw new BaseArgumentNullException("destination");

            if (this == destination)
                return;

            // The destination receives the same node instances, so both graphs then refer to them.
            destination.ClearScene();

            foreach (ISceneNode ntmp in Objects)
            {
                destination.AddObject(ntmp);
            }
        }
        /// <summary>
        /// Walks depth first. A node is taken if it is a light, and its children are visited only
        /// when it is not an ISceneNodeReference, so lights below a reference node are not
        /// gathered.
        /// </summary>
        private void CollectLights(ISceneNode node, SceneNodeList lights)
        {
            if (node == null)
                return;

            if (node is ILightNode)
                lights.Add(node);

            if (!(node is ISceneNodeReference))
            {
                // ライトがあれば取ってくる。
                for (int i = 0; i < node.ChildCount; i++)
                {
                    CollectLights(node.GetChild(i), lights);
                }
            }
        }
        /// <summary>
        /// Unlike CollectLights, this descends into every child, reference nodes included.
        /// </summary>
        private void CollectMeasures(ISceneNode node, Measurement3DList alist)
        {
            if (node == null)
                return;

            // 計測を取ってくる
            if (node.HasMeasures)
            {
                foreach (Measurement3D mtmp in node.Measures)
                {
                    alist.Add(mtmp);
                }
            }

            // 直下の SceneNode の中にも無いか見る。
            for (int i = 0; i < node.ChildCount; i++)
            {
                CollectMeasures(node.GetChild(i), alist);
            }
        }
        /// <summary>
        /// Sets each line's ParentNode to its owning node as it is gathered; RemoveObject later
        /// matches lines by that field.
        /// </summary>
        private void CollectLines3D(ISceneNode node, ColoredLine3List alist)
        {
            if (node == null)
                return;

            // ワールド座標に描かれる線分を取ってくる。
            if (node.HasLines3D)
            {
                foreach (ColoredLine3 ltmp in node.Lines3D)
                {
                    ltmp.ParentNode = node;
                    alist.Add(ltmp);
                }
            }

            // 直下の SceneNode の中にも無いか見る。
            for (int i = 0; i < node.ChildCount; i++)
            {
                CollectLines3D(node.GetChild(i), alist);
            }
        }
        /// <summary>
        /// Gathers a parent's display list before those of its children, in depth-first order.
        /// </summary>
        private void CollectDisplayLists(ISceneNode node, DisplayListList alist)
        {
            if (node == null)
                return;

            // ディスプレイリストを取ってくる。
            if (node.DisplayList != null)
                alist.Add(node.DisplayList);

            // 直下の SceneNode の中にも無いか見る。
            for (int i = 0; i < node.ChildCount; i++)
            {
                CollectDisplayLists(node.GetChild(i), alist);
            }
        }
        private void CollectSnapNodes(ISceneNode node, SceneNodeList alist)
        {
            if (node == null)
                return;

            // スナップ対象を取ってくる。
            if (node.HasSnapPoints)
                alist.Add(node);

            // 直下の SceneNode の中にも無いか見る。
            for (int i = 0; i < node.ChildCount; i++)
            {
                CollectSnapNodes(node.GetChild(i), alist);
            }
        }
        /// <summary>
        /// Stops at the first node that has snap points, whereas CollectSnapNodes visits the whole
        /// subtree.
        /// </summary>
        private bool ContainsSnapPoints(ISceneNode node)
        {
            if (node == null)
                return false;

            // スナップ対象を持っているかどうか。
            if (node.HasSnapPoints)
                return true;

            // 直下の SceneNode に無いか見る。
            for (int i = 0; i < node.ChildCount; i++)
            {
                if (ContainsSnapPoints(node.GetChild(i)))
                    return true;
            }

            return false;
        }
        /// <summary>シーングラフに SceneNode オブジェクトを追加します。</summary>
        /// <param name="node">シーンに追加する SceneNode オブジェクトを指定します。</param>
        public void AddObject(ISceneNode node)
        {
            // The render lock is held across every list update and renderer notification until the
            // release at the end.
            SceneManager.GetRenderLock(); // レンダーロック

            // ライトを取ってくる。
            SceneNodeList lights = new SceneNodeList();

            CollectLights(node, lights);
            foreach (ISceneNode lightTmp in lights)
            {
                this.sceneLights.Add(lightTmp);
            }

            // 計測を取ってくる
            Measurement3DList measures = new Measurement3DList();

            CollectMeasures(node, measures);
            foreach (Measurement3D meaTmp in measures)
            {
                this.sceneMeasures.Add(meaTmp);
            }

            // ワールド空間の線分を取ってくる
            ColoredLine3List lines3D = new ColoredLine3List();

            CollectLines3D(node, lines3D);
            // Additions are made under a monitor on the list, as the removals in RemoveObject and
            // ClearScene are, so code that locks the same list sees it whole.
            lock (this.sceneLines3D)
            {
                foreach (ColoredLine3 tmp in lines3D)
                {
                    this.sceneLines3D.Add(tmp);
                }
            }

            // スナップ対象を取ってくる。
            if (ContainsSnapPoints(node))
            {
                // The top-level node becomes the snap target, and every snap-bearing node in its
                // subtree, possibly itself, goes into snapPointObjects.
                this.snapTargets.Add(node);

                SceneNodeList snaps = new SceneNodeList();
                CollectSnapNodes(node, snaps);
                foreach (ISceneNode nodeTmp in snaps)
                {
                    snapPointObjects.Add(nodeTmp);
                }
            }

            // There is no duplicate check, so adding the same node twice lists it and all its
            // derived entries twice.
            sceneObjects.Add(node);

            // ディスプレイリストを取ってくる。
            DisplayListList displayLists = new DisplayListList();
            CollectDisplayLists(node, displayLists);
            foreach (IDisplayList dlTmp in displayLists)
            {
                displayListList.Add(dlTmp);
            }

            // Any later bounds change on the node marks the cached bounds as stale.
            node.BoundsChanged += new EventHandler(OnNodeBoundsChanged);

            boundsDirty = true;

            // Renderers receive only the display lists of this subtree, not the whole scene.
            foreach (IRenderer ren in SceneManager.Renderers)
            {
                ren.ObjectAddedToSceneGraph(displayLists);
            }

            SceneManager.ReleaseRenderLock(); // レンダーロック解除
        }
        /// <summary>シーンに登録されているオブジェクトを削除します。</summary>
        /// <param name="node">登録されている削除する SceneNode オブジェクトを指定します。</param>
        public void RemoveObject(ISceneNode node)
        {
            // Mirrors AddObject: the same collectors run over the node's subtree, and the matching
            // entries are removed.
            SceneManager.GetRenderLock(); // レンダーロック

            // ライトを取ってくる。
            SceneNodeList lights = new SceneNodeList();

            CollectLights(node, lights);
            foreach (ISceneNode lightTmp in lights)
            {
                sceneLights.Remove(lightTmp);
            }

            // 計測を取ってくる
            Measurement3DList measures = new Measurement3DList();

            CollectMeasures(node, measures);
            foreach (Measurement3D meaTmp in measures)
            {
                sceneMeasures.Remove(meaTmp);
            }

            // ワールド空間の線分を取ってくる
            ColoredLine3List lines3D = new ColoredLine3List();

            CollectLines3D(node, lines3D);
            lock (sceneLines3D)
            {
                foreach (ColoredLine3 tmp in lines3D)
                {
                    // For each gathered line, scans from the end and removes the first entry with
                    // the same ParentNode, so the match is by owner and not by line identity; a
                    // node with two lines gives two passes, and each pass removes one entry owned
                    // by that node.
                    for (int i = sceneLines3D.Count - 1; i >= 0; i--)
                    {
                        if (sceneLines3D[i].ParentNode == tmp.ParentNode)
                        {
                            sceneLines3D.RemoveAt(i);
                            break;
                        }
                    }
                }
            }

            // スナップ対象を取ってくる。
            if (ContainsSnapPoints(node))
            {
                snapTargets.Remove(node);

                SceneNodeList snaps = new SceneNodeList();
                CollectSnapNodes(node, snaps);
                foreach (ISceneNode nodeTmp in snaps)
                {
                    snapPointObjects.Remove(nodeTmp);
                }
            }

            sceneObjects.Remove(node);

            // ディスプレイリストを取ってくる。
            DisplayListList displayLists = new DisplayListList();

            CollectDisplayLists(node, displayLists);
            foreach (IDisplayList dlTmp in displayLists)
            {
                displayListList.Remove(dlTmp);
            }

            foreach (IRenderer ren in SceneManager.Renderers)
            {
                ren.ObjectRemovedFromSceneGraph(displayLists);
            }

            // A second sweep drops measurements that refer to the removed top-level node itself,
            // even ones it does not own; it runs backwards so that RemoveAt shifts only entries
            // that were already checked.
            for (int i = sceneMeasures.Count - 1; i >= 0; i--)
            {
                if (sceneMeasures[i].Node1 == node || sceneMeasures[i].Node2 == node)
                    sceneMeasures.RemoveAt(i);
            }

            // Detaching with a new delegate works because delegates compare equal when their
            // target and method match.
            node.BoundsChanged -= new EventHandler(OnNodeBoundsChanged);
            boundsDirty = true;

            SceneManager.ReleaseRenderLock(); // レンダーロック解除
        }
        /// <summary>SceneNode の親が変更されたことを通知します。</summary>
        /// <param name="node">親が変更された SceneNode オブジェクトを指定します。</param>
        public void ObjectReparented(ISceneNode node)
        {
            // Only a non-internal node is removed; the derived lists, the event subscription and
            // boundsDirty stay unchanged here.
            if (sceneObjects.Contains(node) && !node.IsInternal)
            {
                sceneObjects.Remove(node);
            }
        }
        /// <summary>シーングラフの全ての SceneNode を削除します。</summary>
        public void ClearScene()
        {
            SceneManager.GetRenderLock(); // レンダーロック

            // Walks backwards so that RemoveAt does not skip entries. Internal nodes stay listed
            // and are not disposed.
            for (int i = sceneObjects.Count - 1; i >= 0; i--)
            {
                ISceneNode node = sceneObjects[i];

                if (node == null)
                {
                    sceneObjects.RemoveAt(i);
                    continue;
                }

                if (!node.IsInternal)
                {
                    sceneObjects.RemoveAt(i);
                    SceneManager.DisposeSceneNode(node);
                }
            }

            // Only internal lights are kept; null entries are dropped.
            for (int i = sceneLights.Count - 1; i >= 0; i--)
            {
                if (sceneLights[i] == null || !sceneLights[i].IsInternal)
                    sceneLights.RemoveAt(i);
            }

            // Each measurement is detached from its nodes and positions before the list is
            // cleared, so a Measurement3D still held elsewhere no longer refers to removed nodes.
            foreach (Measurement3D mtmp in sceneMeasures)
            {
                mtmp.Node1 = null;
                mtmp.Node2 = null;
                mtmp.Position1 = null;
                mtmp.Position2 = null;
                mtmp.LabelPosition = null;
                mtmp.ShowSimpleAngleMeasurement = false;
            }
            sceneMeasures.Clear();
            lock (sceneLines3D)
            {
                sceneLines3D.Clear();
            }
            
            // The snap and display lists are emptied entirely, including the entries that came
            // from internal nodes still in sceneObjects.
            snapTargets.Clear();
            snapPointObjects.Clear();
            displayListList.Clear();
            
            boundsDirty = true;

            SceneManager.ReleaseRenderLock(); // レンダーロック解除
        }
        /// <summary>現在のビュー位置から指定した方向へ伸ばした LineSegment を考え、その中で登録されている SceneNode と 交差するか否か計算します。</summary>
        /// <param name="r">交点の計算に使用される線分を表す Ray オブジェクトを指定します。</param>
        /// <param name="ignoreNode">交点の計算から外したい SceneNode を指定します。</param>
        /// <param name="node">交差した SceneNode を指します。</param>
        /// <param name="pos">交点のワールド座標を指定します。</param>
        /// <param name="nrm">交差した部分のワールド標準を指定します。</param>
        /// <param name="tex">交差した部分のテクスチャ座標を指定します。</param>
        /// <param name="face">交差した部分が PointMesh で構造されたポリゴンならポリゴン番号。それ以外なら -1 を指定します。</param>
        /// <returns>交差した場合は true を、見つからなかった場合は false を返します。</returns>
        public virtual bool GetRayIntersection(Ray r, ISceneNode ignoreNode,
            ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face)
        {
            bool foundNode = false;
            // Stays -1 when nothing is hit.
            face = -1;

            // Reading WorldBounds may first run UpdateBounds. A ray that misses the combined box
            // skips the per-object tests.
            if (!WorldBounds.IntersectsRay(r))
            {
                return false;
            }

            // 全ての SceneNode からレイの交点を探す
            foreach (ISceneNode ntmp in sceneObjects)
            {
                if (ntmp == null || ntmp == ignoreNode)
                    continue;

                // Each object gets its own copy of the ray, so a miss leaves r unchanged.
                Ray tmpRay = new Ray(r);
                ISceneNode tmpNode = null;
                Vector3 tmpPos = new Vector3();
                Vector3 tmpNrm = null;

                // The normal and texture buffers are created only when the caller asked for them;
                // otherwise null is passed down.
                if (nrm != null)
                    tmpNrm = new Vector3();

                int tmpFace;
                Vector2 tmpTex = null;

                if (tex != null)
                    tmpTex = new Vector2();

                bool ret = ntmp.GetRayIntersection(tmpRay, ref tmpNode, tmpPos, tmpNrm, tmpTex, out tmpFace);

                if ((!ret) || (tmpNode == null))
                    continue;

                // r.length shrinks with each accepted hit, so later objects must be strictly
                // closer. With r.length 100 and hits at 10, 4 and 7, it becomes 10 and then 4, and
                // 7 is rejected; a tie keeps the earlier object. The caller's ray ends with the
                // nearest hit's length.
                if (tmpRay.length >= r.length)
                    continue;

                r.length = tmpRay.length;
                node = tmpNode;
                face = tmpFace;

                // Results are copied into the caller's instances, so pos must not be null; nrm and
                // tex are filled only when supplied.
                pos.CopyValuesFrom(tmpPos);
                if (nrm != null)
                    nrm.CopyValuesFrom(tmpNrm);
                if (tex != null)
                    tex.CopyValuesFrom(tmpTex);

                foundNode = true;
            }

            return foundNode;
        }
        /// <summary>現在のビュー位置から指定した方向へ伸ばした LineSegment を考え、その中で登録されている SceneNode と 交差するか否か計算します。</summary>
        /// <param name="r">交点の計算に使用される線分を表す Ray オブジェクトを指定します。</param>
        /// <param name="ignoreNodes">交点の計算から外したい SceneNodeList を指定します。</param>
        /// <param name="node">交差した SceneNode を指します。</param>
        /// <param name="pos">交点のワールド座標を指定します。</param>
        /// <param name="nrm">交差した部分のワールド標準を指定します。</param>
        /// <param name="tex">交差した部分のテクスチャ座標を指定します。</param>
        /// <param name="face">交差した部分が PointMesh で構造されたポリゴンならポリゴン番号。それ以外なら -1 を指定します。</param>
        /// <returns>交差した場合は true を、見つからなかった場合は false を返します。</returns>
        public virtual bool GetRayIntersection(Ray r, ISceneNodeList ignoreNodes,
            ref ISceneNode node, Vector3 pos, Vector3 nrm, Vector2 tex, out int face)
        {
            bool foundNode = false;
            face = -1;

            if (!WorldBounds.IntersectsRay(r))
            {
                return false;
            }

            // 全ての SceneNode からレイの交点を探す
            foreach (ISceneNode ntmp in sceneObjects)
            {
                if (ntmp == null)
                    continue;

                // A null ignoreNodes excludes nothing; otherwise each object costs a linear
                // IndexOf lookup.
                if (ignoreNodes != null && ignoreNodes.IndexOf(ntmp) >= 0)
                    continue;

                Ray tmpRay = new Ray(r);
                ISceneNode tmpNode = null;
                Vector3 tmpPos = new Vector3();
                Vector3 tmpNrm = null;

                if (nrm != null)
                    tmpNrm = new Vector3();

                int tmpFace;
                Vector2 tmpTex = null;

                if (tex != null)
                    tmpTex = new Vector2();

                bool ret = ntmp.GetRayIntersection(tmpRay, ref tmpNode, tmpPos, tmpNrm, tmpTex, out tmpFace);

                if ((!ret) || (tmpNode == null))
                    continue;

                if (tmpRay.length >= r.length)
                    continue;

                r.length = tmpRay.length;
                node = tmpNode;
                face = tmpFace;

                pos.CopyValuesFrom(tmpPos);
                if (nrm != null)
                    nrm.CopyValuesFrom(tmpNrm);
                if (tex != null)
                    tex.CopyValuesFrom(tmpTex);

                foundNode = true;
            }

            return foundNode;
        }
        /// <summary>登録されている Object 全体をオブジェクトとして保存します。</summary>
        /// <param name="filename">ファイル名</param>
        public virtual bool SaveAsObject(string filename)
        {
            // Counts non-null, non-internal objects to choose how to write them: 0 returns false
            // without writing, 1 writes that node alone, and more writes them all as one list.
            int count = 0;

            foreach (ISceneNode ntmp in sceneObjects)
            {
                if (ntmp != null && !ntmp.IsInternal)
                    count++;
            }

            if (count == 0)
            {
                return false;
            }

            if (count == 1)
            {
                foreach (ISceneNode ntmp in sceneObjects)
                {
                    if (ntmp != null && !ntmp.IsInternal)
                    {
                        return SceneManager.WriteSceneNode(ntmp, filename);
                    }
                }
            }

            SceneNodeList rentakuNodeList = new SceneNodeList();

            foreach (ISceneNode ntmp in sceneObjects)
            {
                if (ntmp == null || ntmp.IsInternal)
                    continue;

                rentakuNodeList.Add(ntmp);
            }

            return SceneManager.WriteSceneNode(rentakuNodeList, filename);
        }
        /// <summary>3 次元計測を作成します。</summary>
        public virtual Measurement3D NewMeasure()
        {
            // The new measurement has no nodes yet, and boundsDirty is left as it is.
            Measurement3D mea = new Measurement3D();
            sceneMeasures.Add(mea);

            return mea;
        }
        /// <summary>指定されたインデックスの Measurement を削除します。</summary>
        /// <param name="Index">インデックス値を指定します。</param>
        public virtual void RemoveMeasure(int Index)
        {
            // An index out of range is ignored without an error.
            if (Index < 0 || Index >= sceneMeasures.Count)
                return;

            sceneMeasures.RemoveAt(Index);
        }
        /// <summary>スナップ関連のデータを更新します。</summary>
        public virtual void UpdateSnapPoints()
        {
            // Both snap lists are rebuilt from scratch from the current objects, which picks up
            // snap points that changed after the nodes were added.
            snapTargets.Clear();
            snapPointObjects.Clear();

            foreach (ISceneNode ntmp in sceneObjects)
            {
                // ContainsSnapPoints returns false for null, so null entries are skipped here.
                if (!ContainsSnapPoints(ntmp))
                    continue;

                snapTargets.Add(ntmp);

                SceneNodeList snaps = new SceneNodeList();

                CollectSnapNodes(ntmp, snaps);
                foreach (ISceneNode n2tmp in snaps)
                {
                    snapPointObjects.Add(n2tmp);
                }
            }
        }
        #endregion
        /// <summary>
        /// Only marks the cache stale; the rebuild waits until WorldBounds is next read.
        /// </summary>
        private void OnNodeBoundsChanged(object sender, EventArgs e)
        {
            boundsDirty = true;
        }
    }
}
