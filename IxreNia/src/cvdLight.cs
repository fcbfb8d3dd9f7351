using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using MiviTro.Render;
using VDrawI5;
using MiviTro.Professional;
using MiviTro.Professional.vdObjects;
using MiviTro.Professional.vdPrimaries;
using MiviTro.Professional.Dialogs;
using MiviTro.Geometry;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.ActionUtilities;
using MiviTro.Professional.Utilities;
using MiviTro.Serialize;

namespace IxreNia
{
    #region cvdLight class
    
    /// <summary>
    /// Represents lights in autocad
    /// This article describes the various types available in MiviTro Professional::
    /// Spot Light
    /// Directional Light
    /// Point Light
    /// </summary>
    [ComVisible(true)]
    [Guid("CAE0FA00-8F10-4aee-A7B4-F61883B0E062")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(VDrawI5.vdLight))]
    public class cvdLight : cvdObject, VDrawI5.vdLight
    {
        /// <summary>
        /// The engine light is reached through Wrapper.
        /// </summary>
        internal cvdLight(MiviTro.Professional.vdFigures.vdLight wrapObj) { mObj = wrapObj;}

        /// <summary>
        /// Ambient color vector[r,g,b,a] where each variable in [0,1]
        /// </summary>
        public object Ambient
        {
            get {

                // Alpha is always 1, and the RGB values come from a fixed step per intensity
                // level.
                MiviTro.Geometry.DoubleArray doubleVar = new MiviTro.Geometry.DoubleArray(4);
                doubleVar[3] = 1;
                switch (Wrapper.Intensity)
                {
                    case MiviTro.Professional.vdFigures.vdLight.LightIntensity.Off:
                        doubleVar[2] = doubleVar[1] = doubleVar[0] = 0;
                        break;
                    case MiviTro.Professional.vdFigures.vdLight.LightIntensity.Faint:
                        doubleVar[2] = doubleVar[1] = doubleVar[0] = 0.25;
                        break;

                    case MiviTro.Professional.vdFigures.vdLight.LightIntensity.Dim:
                        doubleVar[2] = doubleVar[1] = doubleVar[0] = 0.5;
                        break;

                    case MiviTro.Professional.vdFigures.vdLight.LightIntensity.Standard:
                        doubleVar[2] = doubleVar[1] = doubleVar[0] = 0.75;
                        break;

                    case MiviTro.Professional.vdFigures.vdLight.LightIntensity.Bright:
                        doubleVar[2] = doubleVar[1] = doubleVar[0] = 1;
                        break;
                }

                object value;
                value = Variants.DoublesArray2Variant(doubleVar);
                return value;
            }
            set {
                MiviTro.Geometry.DoubleArray doubleVar = Variants.Variant2Doubles(value);
                MiviTro.Professional.vdFigures.vdLight.LightIntensity Intens = MiviTro.Professional.vdFigures.vdLight.LightIntensity.Faint;

                // The mean of R, G and B is rounded to the nearest level, so 0.3 gives Faint and
                // 0.9 gives Bright; alpha is ignored.
                double val = (doubleVar[0] + doubleVar[1] + doubleVar[2]) / 3;
                if (val <= 0.125) Intens = MiviTro.Professional.vdFigures.vdLight.LightIntensity.Off;
                else if (val <= 0.375f) Intens = MiviTro.Professional.vdFigures.vdLight.LightIntensity.Faint;
                else if (val <= 0.625) Intens = MiviTro.Professional.vdFigures.vdLight.LightIntensity.Dim;
                else if (val <= 0.875) Intens = MiviTro.Professional.vdFigures.vdLight.LightIntensity.Standard;
                else Intens = MiviTro.Professional.vdFigures.vdLight.LightIntensity.Bright;

                Wrapper.Intensity = Intens;
                
            }
        }

       ///<summary>
        /// Diffuse color vector[r,g,b,a] where each variable in [0,1]
        /// </summary>
        public object Diffuse
        { 
            get { 
                
                MiviTro.Geometry.DoubleArray doubleVar = new MiviTro.Geometry.DoubleArray(4);
                Color col = Wrapper.color; 

                // Channels are scaled from 0-255 to 0-1, so 128 becomes about 0.502.
                doubleVar[0] = col.R / 255.0; 
                doubleVar[1] = col.G / 255.0; 
                doubleVar[2] = col.B / 255.0; 
                doubleVar[3] = 1;

                object value;
                value = Variants.DoublesArray2Variant(doubleVar);
                return value; 
            }
            set {
                MiviTro.Geometry.DoubleArray doubleVar = Variants.Variant2Doubles(value);
                // Abs makes negative inputs count as positive; values above 1 give channels over
                // 255, and FromArgb throws on those.
                Color col = Color.FromArgb((int)System.Math.Abs(doubleVar[0] * 255.0), (int)System.Math.Abs(doubleVar[1] * 255.0), (int)System.Math.Abs(doubleVar[2] * 255.0)); 
                Wrapper.color = col; 
            }
        }

        /// <summary>
        /// Flag to d/a(true/false) light
        /// </summary>
        public bool EnableLight
        {
            get { 
                bool value;
                value = Wrapper.Enable;
                return value; 
            }
            set { 
                Wrapper.Enable = value; 
            }
        }

        ///<summary>
        /// Get or set the name string of the light.   
        ///</summary>
        public string Name
        {
            get { 
                string value;
                value = Wrapper.Name;
                return value; 
            }
            set { 
                Wrapper.Name = value; 
            }
        }

        /// <summary>
        /// Get or set the position vector[x,y,z,w]     
        ///w = 0  lightsource is at infinity    
        ///w != 0	 lightsource is local
        /// </summary>
        public object Position
        {

            get { 
                MiviTro.Geometry.DoubleArray Data = new MiviTro.Geometry.DoubleArray(4);
                // Infinite lights report their direction with w 0, and others report their
                // position with w 1.
                if (Wrapper.TypeOfLight == MiviTro.Professional.vdFigures.vdLight.LightType.Infinite)
                {
                    Data[0] = Wrapper.Direction.x;
                    Data[1] = Wrapper.Direction.y;
                    Data[2] = Wrapper.Direction.z;
                    Data[3] = 0;
                }
                else
                {
                    Data[0] = Wrapper.Position.x;
                    Data[1] = Wrapper.Position.y;
                    Data[2] = Wrapper.Position.z;
                    Data[3] = 1;
                }

                object value;
                value = Variants.DoublesArray2Variant(Data);
                return value; 
            }
            set { 
                MiviTro.Geometry.DoubleArray dvar = Variants.Variant2Doubles(value);
                //sets the position and the type of the light.
                if (dvar[3] == 0)
                { 
                    //if w = 0 we have a directional light.
                    Wrapper.TypeOfLight = MiviTro.Professional.vdFigures.vdLight.LightType.Infinite;
                    // The direction is normalised, so its length is lost and only its orientation
                    // is stored.
                    MiviTro.Geometry.Vector Dir = new MiviTro.Geometry.Vector(dvar[0],dvar[1],dvar[2]);
                    Dir.Normalize();
                    Wrapper.Direction = Dir;
                 }
                else
                {
                    // The spot angle decides the type: exactly 180 makes a point light, anything
                    // else a spot light.
                    if (Wrapper.SpotAngle == 180) Wrapper.TypeOfLight = MiviTro.Professional.vdFigures.vdLight.LightType.Point;
                    else   Wrapper.TypeOfLight = MiviTro.Professional.vdFigures.vdLight.LightType.Spot;
                    Wrapper.Position = new MiviTro.Geometry.gPoint(dvar[0], dvar[1], dvar[2]);               
                }

            }
        }

        /// <summary>
        /// specular color vector[r,g,b,a] where each variable in [0,1]
        /// </summary>
        public object Specular
        {
            // Specular mirrors Diffuse, and writes to it are ignored.
            get { object value;
            value = Diffuse;
            return value; }
            set {
            }
        }

        /// <summary>
        /// Cut off angle refers to the extent of the spot light's dispersal cone in 
        /// degrees
        /// </summary>
        public double Spotcutoff
        {
            get { 
                double value;
                value = Wrapper.SpotAngle;
                return value; 
            }
            set { Wrapper.SpotAngle = value; }
        }

        /// <summary>
        /// Spot light direction vector[x,y,z]  
        /// </summary>
        public object Spotdirection
        {
            get { 
                object value;
                value = Variants.GPoint2Variant(Wrapper.SpotDirection);
                return value; 
            }
            set { 
                Wrapper.SpotDirection = new MiviTro.Geometry.Vector(Variants.Variant2GPoint(value)); 
            }
        }

        /// <summary>
        /// Spot exponent is an index that determines how much the spotlight will be focus on the object
        /// This index have no meaning in MiviTro Professional
        /// Varies between 0 to 180 degrees:
        /// 0 represents light with an entirely diffused beam
        /// 180 represents light with a perfectly focused beam.
        /// </summary>
        public double Spotexponent
        {
            // Always reads 0, and writes are ignored.
            get { 
                double value = 0;
                return value; 
            }
            set { }
        }

        internal MiviTro.Professional.vdFigures.vdLight Wrapper
        {
            get
            {
                return (MiviTro.Professional.vdFigures.vdLight)mObj;
            }
        }
    }
    #endregion

}
