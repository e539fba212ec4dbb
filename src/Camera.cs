using Microsoft.DirectX;

namespace SpringEmbedders
{
    /// <summary>
    /// Left-handed camera with an orthographic projection. The view is rebuilt from Position on
    /// every read, so moving the camera (the mouse wheel does) moves the view.
    /// </summary>
    public class Camera
    {
        private Vector3 position = new Vector3(0, 0, 0);
        private Vector3 target = new Vector3(0, 0, 1);
        private Vector3 up = new Vector3(0, 1, 0);
        private Matrix proj = Matrix.Identity;

        public Vector3 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Matrix View
        {
            get { return Matrix.LookAtLH(position, target, up); }
        }

        public Matrix Proj
        {
            get { return proj; }
        }

        public void lookAt(Vector3 target, Vector3 up)
        {
            this.target = target;
            this.up = up;
        }

        /// <summary>
        /// width and height are the size of the projection space in world units.
        /// </summary>
        public void orthoProj(float width, float height, float near, float far)
        {
            proj = Matrix.OrthoLH(width, height, near, far);
        }
    }
}
