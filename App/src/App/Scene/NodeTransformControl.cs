using System;

using Brivelin.CyMath;
using Brivelin.CyUtil;
using Brivelin.CyVisu.Public;

namespace App.Scene
{
    /// <summary>対象の SceneNode の Transform を操作するクラスです。</summary>
    [Serializable]
    class NodeTransformControl : ITransformControl
    {
        /// <summary>
        /// Every method uses target without a null check, so Target has to be set before any
        /// transform call.
        /// </summary>
        private ISceneNode target;

        /// <summary>制御対象の SceneNode を取得、設定します。</summary>
        public virtual ISceneNode Target
        {
            get { return target; }
            set { target = value; }
        }

        /// <summary>SceneNode の現在の Transform をコピーして取得します。</summary>
        /// <returns>Transform3D オブジェクトを返します。</returns>
        public virtual Transform3D GetTransform()
        {
            // A clone is returned, so changing it does not move the node until it is passed back
            // to SetTransform.
            return (Transform3D)target.LocalTransform.Clone();
        }
        /// <summary>SceneNode の現在の Transform を指定した Transform に設定します。</summary>
        /// <param name="trans">設定する Transform3D オブジェクトを指定します。</param>
        public virtual void SetTransform(Transform3D trans)
        {
            // The values are copied into the existing transform instead of replacing it, so
            // anything holding that object sees the change.
            target.LocalTransform.CopyValuesFrom(trans);
            // Dirty is set by hand after the copy; the Matrix4 overload below leaves this to the
            // Matrix setter.
            target.LocalTransform.Dirty = true;
            NotifyTransformed();
        }
        /// <summary>SceneNode の現在の Transform を指定した Transform に設定します。</summary>
        /// <param name="trans">設定する Matrix4 オブジェクトを指定します。</param>
        public virtual void SetTransform(Matrix4 trans)
        {
            // Assigning the matrix replaces the whole local transform, including rotation and
            // scale.
            target.LocalTransform.Matrix = trans;
            NotifyTransformed();
        }
        /// <summary>SceneNode の現在の Transform を指定した値の分だけ移動します。</summary>
        /// <param name="dx">x の移動量を指定します。</param>
        /// <param name="dy">y の移動量を指定します。</param>
        /// <param name="dz">z の移動量を指定します。</param>
        public virtual void MoveBy(double dx, double dy, double dz)
        {
            // Same as MoveBy2; both are relative moves of the local transform.
            target.LocalTransform.Move(dx, dy, dz);
            NotifyTransformed();
        }
        /// <summary>SceneNode の現在の Transform を指定した値の分だけ移動します。</summary>
        /// <param name="dx">x の移動量を指定します。</param>
        /// <param name="dy">y の移動量を指定します。</param>
        /// <param name="dz">z の移動量を指定します。</param>
        public virtual void MoveBy2(double dx, double dy, double dz)
        {
            target.LocalTransform.Move(dx, dy, dz);
            NotifyTransformed();
        }
        /// <summary>SceneNode の現在の Transform を指定した値の分だけ移動します。</summary>
        /// <param name="delta">移動量を表す Vector3 オブジェクトを指定します。</param>
        public virtual void MoveBy(Vector3 delta)
        {
            target.LocalTransform.Move(delta);
            NotifyTransformed();
        }
        /// <summary>SceneNode の現在の Transform を指定した値の分だけ移動します。</summary>
        /// <param name="dx">x 方向の移動量を指定します。</param>
        /// <param name="dy">y 方向の移動量を指定します。</param>
        public virtual void MoveBy(double dx, double dy)
        {
            target.LocalTransform.Move(dx, dy);
            NotifyTransformed();
        }
        /// <summary>SceneNode の現在の Transform を指定した値の分だけ移動します。</summary>
        /// <param name="delta">移動量を表す Vector2 オブジェクトを指定します。</param>
        public virtual void MoveBy(Vector2 delta)
        {
            target.LocalTransform.Move(delta);
            NotifyTransformed();
        }
        /// <summary>SceneNode の Transform を指定した値の位置に移動します。</summary>
        /// <param name="x">移動先の x 座標を指定します。</param>
        /// <param name="y">移動先の y 座標を指定します。</param>
        public virtual void MoveTo(double x, double y)
        {
            // Sets an absolute position rather than adding an offset.
            target.LocalTransform.MoveTo(x, y);
            NotifyTransformed();
        }
        /// <summary>SceneNode の Transform を指定した値の位置に移動します。</summary>
        /// <param name="pos">移動先を表す Vector2 オブジェクトを指定します。</param>
        public virtual void MoveTo(Vector2 pos)
        {
            target.LocalTransform.MoveTo(pos);
            NotifyTransformed();
        }
        /// <summary>SceneNode の Transform を指定した値の位置に移動します。</summary>
        /// <param name="x">移動先の x 座標を指定します。</param>
        /// <param name="y">移動先の y 座標を指定します。</param>
        /// <param name="z">移動先の z 座標を指定します。</param>
        public virtual void MoveTo(double x, double y, double z)
        {
            target.LocalTransform.MoveTo(x, y, z);
            NotifyTransformed();
        }
        /// <summary>SceneNode の Transform を指定した値の位置に移動します。</summary>
        /// <param name="x">移動先の x 座標を指定します。</param>
        /// <param name="y">移動先の y 座標を指定します。</param>
        /// <param name="z">移動先の z 座標を指定します。</param>
        public virtual void MoveTo2(double x, double y, double z)
        {
            // Same as MoveTo with three coordinates.
            target.LocalTransform.MoveTo(x, y, z);
            NotifyTransformed();
        }
        /// <summary>SceneNode の Transform を指定した値の位置に移動します。</summary>
        /// <param name="pos">移動先を表す Vector3 オブジェクトを指定します。</param>
        public virtual void MoveTo(Vector3 pos)
        {
            target.LocalTransform.MoveTo(pos);
            NotifyTransformed();
        }
        /// <summary>SceneNode の移動値をリセットします。</summary>
        public virtual void ResetTranslate()
        {
            // Only the translation is cleared; rotation and scale stay.
            target.LocalTransform.ResetTranslate();
            NotifyTransformed();
        }
        /// <summary>SceneNode の移動量を得ます。</summary>
        /// <returns>移動量を表す Vector3 オブジェクトを返します。</returns>
        public virtual Vector3 ExtractTranslate()
        {
            return target.LocalTransform.ExtractTranslate();
        }
        /// <summary>SceneNode が持つ Transform の値をスケーリングします。</summary>
        /// <param name="sx">x 方向のスケーリング値を指定します。</param>
        /// <param name="sy">y 方向のスケーリング値を指定します。</param>
        /// <param name="sz">z 方向のスケーリング値を指定します。</param>
        public virtual void ScaleBy(double sx, double sy, double sz)
        {
            target.LocalTransform.Scale(sx, sy, sz);
            NotifyTransformed();
        }
        /// <summary>SceneNode が持つ Transform の値をスケーリングします。</summary>
        /// <param name="sv">スケーリング値を表す Vector3 オブジェクトを指定します。</param>
        public virtual void ScaleBy(Vector3 sv)
        {
            target.LocalTransform.Scale(sv);
            NotifyTransformed();
        }
        /// <summary>SceneNode が持つ Transform の値をスケーリングします。</summary>
        /// <param name="sx">x 方向のスケーリング値を指定します。</param>
        /// <param name="sy">y 方向のスケーリング値を指定します。</param>
        public virtual void ScaleBy(double sx, double sy)
        {
            target.LocalTransform.Scale(sx, sy);
            NotifyTransformed();
        }
        /// <summary>SceneNode が持つ Transform の値をスケーリングします。</summary>
        /// <param name="sv">スケーリング値を表す Vector2 オブジェクトを指定します。</param>
        public virtual void ScaleBy(Vector2 sv)
        {
            target.LocalTransform.Scale(sv);
            NotifyTransformed();
        }
        /// <summary>SceneNode が持つ Transform の Pre 値をスケーリングします。</summary>
        /// <param name="sx">x 方向のスケーリング値を指定します。</param>
        /// <param name="sy">y 方向のスケーリング値を指定します。</param>
        /// <param name="sz">z 方向のスケーリング値を指定します。</param>
        public virtual void PreScaleBy(double sx, double sy, double sz)
        {
            // Scale and PreScale are separate calls on the transform, so swapping one for the
            // other can change the result once the node is rotated or moved.
            target.LocalTransform.PreScale(sx, sy, sz);
            NotifyTransformed();
        }
        /// <summary>SceneNode が持つ Transform の Pre 値をスケーリングします。</summary>
        /// <param name="sv">スケーリング値を表す Vector3 オブジェクトを指定します。</param>
        public virtual void PreScaleBy(Vector3 sv)
        {
            target.LocalTransform.PreScale(sv);
            NotifyTransformed();
        }
        /// <summary>SceneNode が持つ Transform の Pre 値をスケーリングします。</summary>
        /// <param name="sx">x 方向のスケーリング値を指定します。</param>
        /// <param name="sy">y 方向のスケーリング値を指定します。</param>
        public virtual void PreScaleBy(double sx, double sy)
        {
            target.LocalTransform.PreScale(sx, sy);
            NotifyTransformed();
        }
        /// <summary>SceneNode が持つ Transform の Pre 値をスケーリングします。</summary>
        /// <param name="sv">スケーリング値を表す Vector2 オブジェクトを指定します。</param>
        public virtual void PreScaleBy(Vector2 sv)
        {
            target.LocalTransform.PreScale(sv);
            NotifyTransformed();
        }
        /// <summary>SceneNode が持つ Transform のスケーリング値をリセットします。</summary>
        public virtual void ResetScale()
        {
            target.LocalTransform.ResetScale();
            NotifyTransformed();
        }
        /// <summary>指定した角度で SceneNode の Transform を x 軸方向へ回転します。</summary>
        /// <param name="angle">回転角度をラジアンで指定します。</param>
        public virtual void RotateX(double angle)
        {
            target.LocalTransform.RotateX(angle);
            NotifyTransformed();
        }
        /// <summary>指定した角度で SceneNode の Transform を y 軸方向へ回転します。</summary>
        /// <param name="angle">回転角度をラジアンで指定します。</param>
        public virtual void RotateY(double angle)
        {
            target.LocalTransform.RotateY(angle);
            NotifyTransformed();
        }
        /// <summary>指定した角度で SceneNode の Transform を z 軸方向へ回転します。</summary>
        /// <param name="angle">回転角度をラジアンで指定します。</param>
        public virtual void RotateZ(double angle)
        {
            target.LocalTransform.RotateZ(angle);
            NotifyTransformed();
        }
        /// <summary>指定した角度で z 軸方向に回転します。</summary>
        /// <param name="angle">回転角度をラジアンで指定します。</param>
        public virtual void Rotate(double angle)
        {
            target.LocalTransform.Rotate(angle);
            NotifyTransformed();
        }
        /// <summary>指定した角度で回転します。</summary>
        /// <param name="rx">x 軸を中心に回転する場合の角度をラジアンで指定します。</param>
        /// <param name="ry">y 軸を中心に回転する場合の角度をラジアンで指定します。</param>
        /// <param name="rz">z 軸を中心に回転する場合の角度をラジアンで指定します。</param>
        public virtual void Rotate(double rx, double ry, double rz)
        {
            target.LocalTransform.Rotate(rx, ry, rz);
            NotifyTransformed();
        }
        /// <summary>指定した角度で回転します。</summary>
        /// <param name="rot">x, y, z 軸回転を表す Vector3 オブジェクトを指定します。rot.x は x 軸を中心に回転する場合の角度を、rot.y は y 軸を中心に回転する場合の角度を、rot.z は z 軸を中心に回転する場合の角度を、ラジアンで表します。</param>
        public virtual void Rotate(Vector3 rot)
        {
            target.LocalTransform.Rotate(rot);
            NotifyTransformed();
        }
        /// <summary>指定した座標所を中心に回転させます。</summary>
        /// <param name="center">回転の中心座標を Vector3 オブジェクトで指定します。</param>
        /// <param name="axis">基準軸を表す Vector3 オブジェクトを指定します。</param>
        /// <param name="angle">回転角度をラジアンで指定します。</param>
        public virtual void Rotate(Vector3 center, Vector3 axis, double angle)
        {
            // Rotates about the given center and axis; angle is in radians.
            target.LocalTransform.Rotate(center, axis, angle);
            NotifyTransformed();
        }
        /// <summary>SceneNode の Transform の回転値をリセットします。</summary>
        public virtual void ResetRotation()
        {
            target.LocalTransform.ResetRotation();
            NotifyTransformed();
        }
        /// <summary>指定した座標と法線で表される鏡面で鏡映反転変換を実行します。</summary>
        /// <param name="center">鏡の中心座標を Vector3 オブジェクトで指定します。</param>
        /// <param name="axis">鏡の法線ベクトルを Vector3 オブジェクトで指定します。</param>
        public virtual void Mirror(Vector3 center, Vector3 axis)
        {
            // The mirror is set by a point on the plane and its normal.
            target.LocalTransform.Mirror(center, axis);
            NotifyTransformed();
        }
        /// <summary>指定した平面を鏡とした鏡映反転変換を実行します。</summary>
        /// <param name="plane">鏡映反転変換を実行する平面を指定します。</param>
        public virtual void Mirror(Plane plane)
        {
            target.LocalTransform.Mirror(plane);
            NotifyTransformed();
        }
        /// <summary>SceneNode の Transform の値をリセットします。</summary>
        public virtual void Reset()
        {
            // Clears translation, rotation and scale all at once.
            target.LocalTransform.Reset();
            NotifyTransformed();
        }

        /// <summary>
        /// Every change ends here, so renderers always hear about it; the changed node is passed.
        /// </summary>
        private void NotifyTransformed()
        {
            foreach (IRenderer ren in SceneManager.Renderers)
            {
                ren.ObjectTransformed(target);
            }
        }
    }
}
