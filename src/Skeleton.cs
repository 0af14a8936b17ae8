using System;
using System.Text;
using System.Net;
using SlimDX;
using SlimDX.Direct3D9;
using System.IO;
using System.Drawing;

namespace VirtualHaunt
{
    /// <summary>Animated, immobile 3D skeleton skull, body, arms and eyes object.</summary>
    public class unitSkeleton : IDisposable
    {
        /// <summary>
        /// Static angles are wrapped by this amount, 2π ≈ 6.283.
        /// </summary>
        private const float rev = (float)(Math.PI * 2.0d);  //360 degrees in radians
        /// <summary>
        /// This is an exclusive bound on each position axis.
        /// </summary>
        private const float maxPos = 20f;               //maximum permissible position

        #region Fields

        private Device _device;
        private float _scale;

        private Mesh _meshSkull;
        private Mesh _meshBody;
        private Mesh _meshArmUpper;
        private Mesh _meshArmLower;
        private Mesh _meshEye;

        private Material[] _meshSkullMaterials;
        private Material[] _meshBodyMaterials;
        private Material[] _meshArmUpperMaterials;
        private Material[] _meshArmLowerMaterials;
        private Material[] _meshEyeMaterials;

        private Texture[] _meshSkullTextures;
        private Texture[] _meshBodyTextures;
        private Texture[] _meshArmUpperTextures;
        private Texture[] _meshArmLowerTextures;
        private Texture[] _meshEyeTextures;

        private Vector3 _position;
        private Vector3 _staticYPR;
        private Vector3 _skullYPR;
        private Vector3 _leftArmYPR, _rightArmYPR;
        private Vector3 _eyesYPR;
        /// <summary>
        /// The raw fields keep the last value written, even out of range, while the non-raw fields
        /// hold the applied radians.
        /// </summary>
        private Vector3 _rawSkullYPR;
        private Vector3 _rawLeftArmYPR, _rawRightArmYPR;
        private Vector3 _rawEyesYPR;
        /// <summary>
        /// jawPosition is in radians and is added to skull pitch.
        /// </summary>
        private float jawPosition;
        private float rawJawPosition;

        private bool _hasBody;
        private int _ID;
        private bool _enabled;
        private bool _disposed;
        private Color _eyeColor = Color.Blue;

        private clsFunctions _functions = new clsFunctions();
        #endregion

        /// <summary>Creates, initializes and loads into memory the skeleton resource parts.
        /// Resource must be flagged in solution Explorer as "Embeded Resource"
        /// </summary>
        public unitSkeleton(Device device, int skullID, Vector3 position, Vector3 direction, float scale, System.Drawing.Color eyeColor, bool hasBody, bool enabled)
        {
            //initialize the class
            _device = device;
            _ID = skullID;
            _position = position;
            _staticYPR = direction;
            // The skull starts at the static orientation, so all offsets are zero until set.
            _skullYPR = _staticYPR;

            _scale = scale;
            _eyeColor = eyeColor;
            _hasBody = hasBody;
            _enabled = enabled;

            // All five meshes load even when hasBody is false, so the body and arms can be
            // switched on later without a reload. The device must be ready before construction.
            Console.WriteLine("...............Skeleton " + skullID + "..................");

            // load the skeleton skull.x mesh
            LoadSkullMesh();

            // load the skeleton body.x mesh
            LoadBodyMesh();

            // load the upper arm.x mesh
            LoadArmUpperMesh();

            // load the lower arm.x mesh
            LoadArmLowerMesh();

            // load the eye.x mesh
            LoadEyeMesh();
        }
        #region Properties

        /// <summary>
        /// Get/Sets Enabled for colour
        /// </summary>
        /// <value>Enabled = [true|false]</value>
        public bool enabled
        {
            // Render does not read this flag, so drawing is not gated by it here.
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Get/Sets Color for eyes
        /// </summary>
        /// <value>[colour]</value>
        public System.Drawing.Color eyeColor
        {
            set
            {
                _eyeColor = value;
                // Eye colour is baked into the eye material at load time, so the eye mesh is
                // reloaded from the resource for the new colour to show, and the old one disposed.
                _meshEye.Dispose();
                LoadEyeMesh();
            }
        }

        /// <summary>
        /// Appears with and without a skeleton body.
        /// </summary>
        /// <value>true|false.</value>
        public bool hasBody
        {
            // This takes effect on the next Render and also changes the Y limits in positionY.
            set { _hasBody = value; }
        }

        /// <summary>
        /// Returns the unique skeleton ID.
        /// </summary>
        public int ID
        {
            get { return _ID; }
        }

        /// <summary>
        /// Gets and sets the skeleton X axis position. 
        /// </summary>
        public float positionX
        {
            get { return _position.X; }
            // The range is exclusive, (-20, 20). Values outside it are ignored and not clamped, so
            // the old position stays.
            set { if (value < maxPos & value > -maxPos) _position.X = value; }
        }

        /// <summary> 
        /// Gets and sets the skeleton Y axis position. 
        /// </summary>
        public float positionY
        {
            get { return _position.Y; }
            set 
            {
                if (_hasBody)
                {
                    // With a body the lower Y limit rises to -10, so Y must lie in (-10, 20).
                    // Changing hasBody later does not revalidate the current Y.
                    if (value < maxPos & value > -maxPos + 10) _position.Y = value;
                }
                else
                {
                    if (value < maxPos & value > -maxPos) _position.Y = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the skeleton Z axis position. 
        /// </summary>
        public float positionZ
        {
            get { return _position.Z; }
            set { if (value < maxPos & value > -maxPos) _position.Z = value; }
        }

        /// <summary>
        /// Gets and sets the skeleton XYZ position. 
        /// </summary>
        /// <value>An instance of the Vector3 structure.</value>
        public Vector3 positionXYZ
        {
            get { return _position; }
            // There is no range check here, unlike the per-axis setters, so any position is
            // accepted.
            set { _position = value; }
        }

        /// <summary>
        /// Gets and sets the skeleton position in radians on the X, Y and Z axes at static 0,0,0.
        /// </summary>
        /// <value>An instance of the Vector3 structure.</value>
        public Vector3 staticYPR
        {
            get { return _staticYPR; }
            set
            {
                _staticYPR = value;
                // This replaces the whole applied skull orientation, which clears any current
                // Yaw/Pitch/Roll offsets.
                _skullYPR = value;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton position in radians around the Yaw (Y) axis (left or right) at static 0,0,0.
        /// </summary>
        public float staticYaw
        {
            get { return _staticYPR.X; }
            set 
            { 
                // This wraps by one turn only. For example, 7 becomes 7 - 6.283 = 0.717, and
                // exactly 2π becomes 0, but 13 becomes 6.717 and stays outside (-2π, 2π).
                if (value >= rev) value -= rev; else if (value <= -rev) value += rev;
                _staticYPR.X = value;
                // Setting a static angle also resets the applied skull angle, so any Yaw offset is
                // dropped until Yaw is written again.
                _skullYPR.X = _staticYPR.X;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton position in radians around the Pitch (X) axis (up or down) at static 0,0,0.
        /// </summary>
        public float staticPitch
        {
            get { return _staticYPR.Y; }

            set 
            {
                if (value >= rev) value -= rev; else if (value <= -rev) value += rev;
                _staticYPR.Y = value;
                _skullYPR.Y = _staticYPR.Y;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton position in radians around the Roll (Z) axis (leaning along 0 axis) at static 0,0,0.
        /// </summary>
        public float staticRoll
        {
            get { return _staticYPR.Z; }
            set 
            {
                if (value >= rev) value -= rev; else if (value <= -rev) value += rev;
                _staticYPR.Z = value;
                _skullYPR.Z = _staticYPR.Z;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton Yaw (Y axis rotation, left or right) adjustment added to the YawPitchRoll. 
        /// </summary>
        public float Yaw
        {
            get { return _rawSkullYPR.X; }
            set 
            {
                _rawSkullYPR.X = value;
                // The raw value is always stored so the getter echoes what was written, but it is
                // applied only within [-1, 1]. Outside that range the previous pose stays. For
                // example, 1 gives 0.55 rad on top of the static yaw, and 0.5 gives 0.275 rad.
                if (value >= -1f & value <= 1f) _skullYPR.X = (value * 0.55f) + _staticYPR.X; 
            }
        }

        /// <summary>
        /// Gets and sets the skeleton Pitch (X axis rotation, up or down) adjustment added to the YawPitchRoll.
        /// </summary>
        public float Pitch
        {
            get { return _rawSkullYPR.Y; }
            set
            {
                _rawSkullYPR.Y = value;
                // Pitch is limited to 0.3 rad either way: 1 gives 0.3 rad and -0.5 gives -0.15 rad
                // above the static pitch.
                if (value >= -1f & value <= 1f) _skullYPR.Y = (value * 0.3f) + _staticYPR.Y;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton Roll (Z axis rotation, leaning along 0) adjustment added to the YawPitchRoll.
        /// </summary>
        public float Roll
        {
            get { return _rawSkullYPR.Z; }
            set
            {
                _rawSkullYPR.Z = value;
                if (value >= -1f & value <= 1f) _skullYPR.Z = (value * 0.3f) + _staticYPR.Z;
            }
        }

        /// <summary>
        /// Gets and sets the jaw opening adjustment added to the skull Pitch. 
        /// </summary>
        public float JawPitch
        {
            get { return rawJawPosition; }
            set
            {
                rawJawPosition = value;
                // The jaw swings up to 0.35 rad and is added to the skull pitch in Render only for
                // the jaw subsets. For example, 0.5 opens it by 0.175 rad.
                if (value >= -1f & value <= 1f) jawPosition = (value * 0.35f);
            }
        }

        /// <summary>
        /// Gets and sets the skeleton eyes Yaw (Y axis rotation, left or right) adjustment added to the YawPitchRoll. 
        /// </summary>
        public float eyeYaw
        {
            get { return _rawEyesYPR.X; }
            set
            {
                _rawEyesYPR.X = value;
                if (value >= -1f & value <= 1f) _eyesYPR.X = value * 0.3f;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton eyes Pitch (X axis rotation, up or down) adjustment added to the YawPitchRoll.
        /// </summary>
        public float eyePitch
        {
            get { return _rawEyesYPR.Y; }
            set
            {
                _rawEyesYPR.Y = value;
                if (value >= -1f & value <= 1f) _eyesYPR.Y = value * 0.3f;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton arm right artery twist adjustment added to the YawPitchRoll. 
        /// </summary>
        public float armRightTwist
        {
            get { return _rawRightArmYPR.Y; }
            set 
            {
                _rawRightArmYPR.Y = value;
                // Twist and lift scale by 1.4, so the full range of [-1, 1] moves the shoulder by
                // up to 1.4 rad.
                if (value >= -1f & value <= 1f) _rightArmYPR.Y = value * 1.4f;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton arm right artery lift adjustment added to the YawPitchRoll. 
        /// </summary>
        public float armRightLift
        {
            get { return _rawRightArmYPR.X; }
            set
            {
                _rawRightArmYPR.X = value;
                if (value >= -1f & value <= 1f) _rightArmYPR.X = value * 1.4f;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton arm right arm Roll (Z axis rotation, leaning along 0) adjustment added to the YawPitchRoll.
        /// </summary>
        public float armRightElbow
        {
            get { return _rawRightArmYPR.Z; }
            set
            {
                _rawRightArmYPR.Z = value;
                // The elbow scales by 2.6, giving up to 2.6 rad of bend at 1.
                if (value >= -1f & value <= 1f) _rightArmYPR.Z = value * 2.6f;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton arm left artery twist adjustment added to the YawPitchRoll. 
        /// </summary>
        public float armLeftTwist
        {
            get { return _rawLeftArmYPR.Y; }
            set
            {
                _rawLeftArmYPR.Y = value;
                if (value >= -1f & value <= 1f) _leftArmYPR.Y = value * 1.4f;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton arm left arm lift adjustment added to the YawPitchRoll. 
        /// </summary>
        public float armLeftLift
        {
            get { return _rawLeftArmYPR.X; }
            set
            {
                _rawLeftArmYPR.X = value;
                if (value >= -1f & value <= 1f) _leftArmYPR.X = value * 1.4f;
            }
        }

        /// <summary>
        /// Gets and sets the skeleton arm left arm Roll (Z axis rotation, leaning along 0) adjustment added to the YawPitchRoll.
        /// </summary>
        public float armLeftElbow
        {
            get { return _rawLeftArmYPR.Z; }
            set
            {
                _rawLeftArmYPR.Z = value;
                if (value >= -1f & value <= 1f) _leftArmYPR.Z = value * 2.6f;
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clear any unmanaged resource to free space
        /// </summary>
        public void Dispose()
        {
            // Dispose of the managed and unmanaged resources.
            Dispose(true);

            // Tell the GC that the Finalize process no longer needs
            // to be run for this object.
            GC.SuppressFinalize(this);

            _meshBody.Dispose();
            _meshSkull.Dispose();
            _meshArmUpper.Dispose();
            _meshArmLower.Dispose();
            _meshEye.Dispose();
        }
        #endregion

        ~unitSkeleton()
        {
            // Dispose(false) only sets the flag, so meshes are released only through the public
            // Dispose.
            Dispose(false);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                if (disposing)
                {
                    // Place any necessary cleanup code here.
                }
            }
            _disposed = true;
        }

        #region Functions

        /// <summary>
        /// Draws the filled vertex buffer, with normals and Diffuse color to the scene.
        /// </summary>
        public void Render()
        {
            //draw skull
            for (int i = 0; i < _meshSkullMaterials.Length; i++)
            {
                //animate the jaw
                if (i >= 2) _device.SetTransform(TransformState.World, Matrix.Scaling(_scale, _scale, _scale) * Matrix.RotationYawPitchRoll(_skullYPR.X, _skullYPR.Y, _skullYPR.Z) * Matrix.Translation(_position));
                else _device.SetTransform(TransformState.World, Matrix.Scaling(_scale, _scale, _scale) * Matrix.RotationYawPitchRoll(_skullYPR.X, _skullYPR.Y + jawPosition, _skullYPR.Z) * Matrix.Translation(_position));
                _device.Material = _meshSkullMaterials[i];
                _device.SetTexture(0, _meshSkullTextures[i]);
                _meshSkull.DrawSubset(i);
            }

            //draw left eye
            Matrix worldLeftEye = Matrix.RotationYawPitchRoll(_eyesYPR.X, _eyesYPR.Y, _eyesYPR.Z) * Matrix.Translation(-0.25f, 0.34f, -0.54f);
            // The eye is built in its own frame first (eye turn, offset from the skull origin) and
            // then carried by the skull's scale, turn and position, so the eyes follow every head
            // movement and add their own look on top.
            _device.SetTransform(TransformState.World, worldLeftEye * Matrix.Scaling(_scale, _scale, _scale) * Matrix.RotationYawPitchRoll(_skullYPR.X, _skullYPR.Y, _skullYPR.Z) * Matrix.Translation(_position));
            for (int i = 0; i < _meshEyeMaterials.Length; i++)
            {
                _device.Material = _meshEyeMaterials[i];
                _device.SetTexture(0, _meshEyeTextures[i]);
                _meshEye.DrawSubset(i);
            }

            //draw right eye
            Matrix worldRightEye = Matrix.RotationYawPitchRoll(_eyesYPR.X, _eyesYPR.Y, _eyesYPR.Z) * Matrix.Translation(0.25f, 0.34f, -0.54f);
            _device.SetTransform(TransformState.World, worldRightEye * Matrix.Scaling(_scale, _scale, _scale) * Matrix.RotationYawPitchRoll(_skullYPR.X, _skullYPR.Y, _skullYPR.Z) * Matrix.Translation(_position));
            for (int i = 0; i < _meshEyeMaterials.Length; i++)
            {
                _device.Material = _meshEyeMaterials[i];
                _device.SetTexture(0, _meshEyeTextures[i]);
                _meshEye.DrawSubset(i);
            }

            if (_hasBody)
            {
                // draw body - no animation
                Matrix worldBody = Matrix.Scaling(_scale, _scale, _scale) * Matrix.RotationYawPitchRoll(_staticYPR.X, 0, 0) * Matrix.Translation(_position);
                _device.SetTransform(TransformState.World, worldBody);
                for (int i = 0; i < _meshBodyMaterials.Length; i++)
                {
                    _device.Material = _meshBodyMaterials[i];
                    _device.SetTexture(0, _meshBodyTextures[i]);
                    _meshBody.DrawSubset(i);
                }

                // Right arm - animated
                // The arms are carried by worldBody, which holds the scale, so they are not scaled
                // again; the left arm only mirrors the right one.
                Matrix wAU = Matrix.RotationYawPitchRoll(_rightArmYPR.Y, _rightArmYPR.X, 1.4f) * Matrix.Translation(-1.14f, -1.30f, -0.1f);
                _device.SetTransform(TransformState.World, wAU * worldBody);
                // Only subset 0 of each arm mesh is drawn, so any further subsets in the arm files
                // stay hidden.
                _device.Material = _meshArmUpperMaterials[0];
                _device.SetTexture(0, _meshArmUpperTextures[0]);
                _meshArmUpper.DrawSubset(0);

                // right arm lower
                // animate the arm as it bends
                Matrix wAL = Matrix.RotationYawPitchRoll(_rightArmYPR.Z * -1f, 0, 0) * Matrix.Translation(-1.96f, -0.1f, 0);
                _device.SetTransform(TransformState.World, wAL * wAU * worldBody);
                _device.Material = _meshArmLowerMaterials[0];
                _device.SetTexture(0, _meshArmLowerTextures[0]);
                _meshArmLower.DrawSubset(0);

                // LEFT arm
                wAU = Matrix.Scaling(-1f, 1f, 1f) * Matrix.RotationYawPitchRoll(_leftArmYPR.Y * -1f, _leftArmYPR.X, -1.4f) * Matrix.Translation(1.14f, -1.30f, -0.1f);
                _device.SetTransform(TransformState.World, wAU * worldBody);
                _device.Material = _meshArmUpperMaterials[0];
                _device.SetTexture(0, _meshArmUpperTextures[0]);
                _meshArmUpper.DrawSubset(0);

                wAL = Matrix.RotationYawPitchRoll(_leftArmYPR.Z * -1f, 0, 0) * Matrix.Translation(-1.96f, -0.1f, 0);
                _device.SetTransform(TransformState.World, wAL * wAU * worldBody);
                _device.Material = _meshArmLowerMaterials[0];
                _device.SetTexture(0, _meshArmLowerTextures[0]);
                _meshArmLower.DrawSubset(0);
            }
        }
        #endregion

        #region Load Meshes

        /// <summary>
        /// Loads the skull from the embedded file and colours subsets 1 and 2 Bisque and the rest
        /// AntiqueWhite.
        /// </summary>
        private void LoadSkullMesh()
        {
            //get individual texture materials
            ExtendedMaterial[] ExtendedMeshMaterialsSkull = null;
            using (Stream skullStream = _functions.GetEmbeddedFile("VirtualHaunt", "resource.skeleton_skull_quad.x"))
                _meshSkull = Mesh.FromStream(_device, skullStream, MeshFlags.Managed);
            // Materials are read from the mesh as loaded, before Clean replaces it with a new
            // mesh and the loaded one is disposed.
            ExtendedMeshMaterialsSkull = _meshSkull.GetMaterials();
            using (Mesh loaded = _meshSkull) _meshSkull = loaded.Clean(CleanType.BackFacing);
            // Lighting needs vertex normals. Without them the mesh is cloned with a normal channel
            // added and normals are computed, and then the old mesh is disposed so only one is
            // held.
            if ((_meshSkull.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
            {
                // mesh don't have normals, create a mesh with normals
                Console.WriteLine("Normal mesh created");//NB therein lies the "discolouration"
                Mesh tempMesh = _meshSkull.Clone(_meshSkull.Device, MeshFlags.Managed, _meshSkull.VertexFormat | VertexFormat.Normal);
                tempMesh.ComputeNormals();

                _meshSkull.Dispose();
                _meshSkull = tempMesh;
            }
            Console.WriteLine("Skull: " + _meshSkull.VertexCount + " " + _meshSkull.FaceCount);

            // Render indexes these arrays without a check, so each mesh file must carry at least
            // one material.
            if (ExtendedMeshMaterialsSkull != null && ExtendedMeshMaterialsSkull.Length > 0)
            {
                // Texture entries are never assigned, so Render binds no texture and the parts
                // show material colour only.
                _meshSkullTextures = new Texture[ExtendedMeshMaterialsSkull.Length];
                _meshSkullMaterials = new Material[ExtendedMeshMaterialsSkull.Length];

                for (int i = 0; i < ExtendedMeshMaterialsSkull.Length; i++)
                {
                    // Material is a struct, so this takes a copy that can be edited without
                    // touching the mesh's own list.
                    _meshSkullMaterials[i] = ExtendedMeshMaterialsSkull[i].MaterialD3D; // have to do this because material is a struct, and we need to modify it's properties
                    if (i == 1 | i == 2) //lower row of teeth
                    {
                        _meshSkullMaterials[i].Diffuse = System.Drawing.Color.Bisque;
                    }
                    else
                    {
                        _meshSkullMaterials[i].Diffuse = System.Drawing.Color.AntiqueWhite;
                    }
                }
            }
        }

        private void LoadBodyMesh()
        {
            //get individual texture materials
            ExtendedMaterial[] ExtendedMeshMaterialsBody = null;
            using (Stream skullBodyStream = _functions.GetEmbeddedFile("VirtualHaunt", "resource.skeleton_body_quad.x"))
                _meshBody = Mesh.FromStream(_device, skullBodyStream, MeshFlags.Managed);
            ExtendedMeshMaterialsBody = _meshBody.GetMaterials();
            using (Mesh loaded = _meshBody) _meshBody = loaded.Clean(CleanType.BackFacing);
            if ((_meshBody.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
            {
                // mesh don't have normals, create a mesh with normals
                Console.WriteLine("Normal mesh created");//NB therein lies the "discolouration"
                Mesh tempMesh = _meshBody.Clone(_meshBody.Device, MeshFlags.Managed, _meshBody.VertexFormat | VertexFormat.Normal);
                tempMesh.ComputeNormals();

                _meshBody.Dispose();
                _meshBody = tempMesh;
            }
            Console.WriteLine("Body: " + _meshBody.VertexCount);

            if (ExtendedMeshMaterialsBody != null && ExtendedMeshMaterialsBody.Length > 0)
            {
                _meshBodyTextures = new Texture[ExtendedMeshMaterialsBody.Length];
                _meshBodyMaterials = new Material[ExtendedMeshMaterialsBody.Length];
                for (int i = 0; i < ExtendedMeshMaterialsBody.Length; i++)
                {
                    _meshBodyMaterials[i] = ExtendedMeshMaterialsBody[i].MaterialD3D; // have to do this because material is a struct, and we need to modify it's properties
                    _meshBodyMaterials[i].Diffuse = System.Drawing.Color.Bisque;
                }
            }
        }

        private void LoadArmUpperMesh()
        {
            //get individual texture materials
            ExtendedMaterial[] ExtendedMeshMaterialsArmUpper = null;
            using (Stream armUpperStream = _functions.GetEmbeddedFile("VirtualHaunt", "resource.skeleton_arm_upper_quad.x"))
                _meshArmUpper = Mesh.FromStream(_device, armUpperStream, MeshFlags.Managed);
            ExtendedMeshMaterialsArmUpper = _meshArmUpper.GetMaterials();
            using (Mesh loaded = _meshArmUpper) _meshArmUpper = loaded.Clean(CleanType.BackFacing);
            if ((_meshArmUpper.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
            {
                // mesh don't have normals, create a mesh with normals
                Console.WriteLine("Normal mesh created");//NB therein lies the "discolouration"
                Mesh tempMesh = _meshArmUpper.Clone(_meshArmUpper.Device, MeshFlags.Managed, _meshArmUpper.VertexFormat | VertexFormat.Normal);
                tempMesh.ComputeNormals();

                _meshArmUpper.Dispose();
                _meshArmUpper = tempMesh;
            }
            Console.WriteLine("ArmUpper: " + _meshArmUpper.VertexCount);

            if (ExtendedMeshMaterialsArmUpper != null && ExtendedMeshMaterialsArmUpper.Length > 0)
            {
                _meshArmUpperTextures = new Texture[ExtendedMeshMaterialsArmUpper.Length];
                _meshArmUpperMaterials = new Material[ExtendedMeshMaterialsArmUpper.Length];
                for (int i = 0; i < ExtendedMeshMaterialsArmUpper.Length; i++)
                {
                    _meshArmUpperMaterials[i] = ExtendedMeshMaterialsArmUpper[i].MaterialD3D;
                    _meshArmUpperMaterials[i].Diffuse = System.Drawing.Color.Bisque;
                }
            }
        }

        private void LoadArmLowerMesh()
        {
            //get individual texture materials
            ExtendedMaterial[] ExtendedMeshMaterialsArmLower = null;
            using (Stream armLowerStream = _functions.GetEmbeddedFile("VirtualHaunt", "resource.skeleton_arm_lower_quad.x"))
                _meshArmLower = Mesh.FromStream(_device, armLowerStream, MeshFlags.Managed);
            ExtendedMeshMaterialsArmLower = _meshArmLower.GetMaterials();
            using (Mesh loaded = _meshArmLower) _meshArmLower = loaded.Clean(CleanType.BackFacing);
            if ((_meshArmLower.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
            {
                // mesh don't have normals, create a mesh with normals
                Console.WriteLine("Normal mesh created");//NB therein lies the "discolouration"
                Mesh tempMesh = _meshArmLower.Clone(_meshArmLower.Device, MeshFlags.Managed, _meshArmLower.VertexFormat | VertexFormat.Normal);
                tempMesh.ComputeNormals();

                _meshArmLower.Dispose();
                _meshArmLower = tempMesh;
            }
            Console.WriteLine("Arm Lower: " + _meshArmLower.VertexCount);

            if (ExtendedMeshMaterialsArmLower != null && ExtendedMeshMaterialsArmLower.Length > 0)
            {
                _meshArmLowerTextures = new Texture[ExtendedMeshMaterialsArmLower.Length];
                _meshArmLowerMaterials = new Material[ExtendedMeshMaterialsArmLower.Length];
                for (int i = 0; i < ExtendedMeshMaterialsArmLower.Length; i++)
                {
                    _meshArmLowerMaterials[i] = ExtendedMeshMaterialsArmLower[i].MaterialD3D;
                    _meshArmLowerMaterials[i].Diffuse = System.Drawing.Color.Bisque;
                }
            }
        }

        private void LoadEyeMesh()
        {
            //get individual texture materials
            ExtendedMaterial[] ExtendedMeshMaterialsEye = null;
            using (Stream eyeStream = _functions.GetEmbeddedFile("VirtualHaunt", "resource.skeleton_eye.x"))
                _meshEye = Mesh.FromStream(_device, eyeStream, MeshFlags.Managed);
            ExtendedMeshMaterialsEye = _meshEye.GetMaterials();
            using (Mesh loaded = _meshEye) _meshEye = loaded.Clean(CleanType.BackFacing);
            if ((_meshEye.VertexFormat & VertexFormat.Normal) != VertexFormat.Normal)
            {
                // mesh don't have normals, create a mesh with normals
                Console.WriteLine("Normal mesh created");//NB therein lies the "discolouration"
                Mesh tempMesh = _meshEye.Clone(_meshEye.Device, MeshFlags.Managed, _meshEye.VertexFormat | VertexFormat.Normal);
                tempMesh.ComputeNormals();

                _meshEye.Dispose();
                _meshEye = tempMesh;
            }
            Console.WriteLine("Eye: " + _meshEye.VertexCount);

            if (ExtendedMeshMaterialsEye != null && ExtendedMeshMaterialsEye.Length > 0)
            {
                _meshEyeTextures = new Texture[ExtendedMeshMaterialsEye.Length];
                _meshEyeMaterials = new Material[ExtendedMeshMaterialsEye.Length];
                for (int i = 0; i < ExtendedMeshMaterialsEye.Length; i++)
                {
                    _meshEyeMaterials[i] = ExtendedMeshMaterialsEye[i].MaterialD3D;
                    // Only eye subset 2 takes the chosen colour, and the other subsets keep the
                    // file's materials. An eye file with fewer than three materials shows no
                    // colour change.
                    if (i == 2) _meshEyeMaterials[i].Diffuse = _eyeColor;
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// This helper reads embedded resources and posts form data. It holds no state.
    /// </summary>
    internal class clsFunctions
    {
        public Stream GetEmbeddedFile(string assemblyName, string fileName)
        {
            try 
            { 
                System.Reflection.Assembly thisExe; 
                // The resource name is the assembly name, a dot and the file name, for example
                // "VirtualHaunt.resource.skeleton_eye.x". The file must be built as an embedded
                // resource.
                thisExe = System.Reflection.Assembly.Load(assemblyName); 
                System.IO.Stream file = thisExe.GetManifestResourceStream(assemblyName + "." + fileName); 
 
                // A missing resource yields null rather than an error, so it is turned into an
                // exception here.
                if (file == null)
                { 
                    throw new Exception("Could not locate embedded resource '" + fileName + "' in assembly '" + assemblyName + "'");
                } 

                return (file);
            } 
            catch (Exception e)
            { 
                // Any failure, including the not-found case above, is rethrown with the assembly
                // name in front of its message.
                throw new Exception(string.Format("{0}: {1}", assemblyName, e.Message)); 
            }
        }

        public void SendEmail(string Email, string Subject, string Message)
        {
            // Initialize WebClient class.
            // Encoding.ASCII turns any non-ASCII character into '?'.
            byte[] data = null;
            WebClient client = new WebClient();
            string StringToUpload = "";

            //*****
            //* Method 1: Post Data To Url
            //*****
            StringToUpload = "MailEmail=" + Email;
            // Values are appended exactly as given, so a '&' or '=' inside them would split the
            // form fields. They must already be form-encoded.
            StringToUpload = StringToUpload + "&MailSubject=" + Subject;
            StringToUpload = StringToUpload + "&MailMessage=" + Message;
 
            // We have to convert the String to Byte Array 
            data = Encoding.ASCII.GetBytes(StringToUpload);
 
            // Add a Header so ASP or PHP know where the Data is comming from.
            client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");

            // Post Data to the mail script
            using (client) client.UploadData(VirtualHaunt.Properties.Settings.Default.MailUrl, "POST", data);
        }
    }
}
