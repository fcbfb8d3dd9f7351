/*
 * Abstract COM-visible base for wrappers around a library object held in mObj, exposing that
 * object, its type name and its IUnknown pointer as an int. mObj is only read here, so a subclass
 * must assign it before these members are used.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using MiviTro.Geometry;
using MiviTro.Professional.ComponentModel;
using MiviTro.Professional.Constants;
using MiviTro.Professional.vdCollections;
using MiviTro.Professional.vdFigures;
using MiviTro.Professional.vdObjects;
using MiviTro.Render;

namespace IxreNia
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("98ABCAE6-D229-4d32-BD7C-0BB95EE4DFC3")]
	[ComVisible(true)]
	[ComDefaultInterface(typeof(VDrawI5.vdObject))]
	public abstract class cvdObject : VDrawI5.vdObject, IWrapperObjectPtr
	{
		protected MiviTro.Professional.vdObjects.vdBaseObject mObj;


		internal cvdObject()
		{

		}

		public int objectptr
		{
			get
			{
				// The pointer is the IUnknown of the wrapped object, not of this wrapper.
				int pIntPtr = Marshal.GetIUnknownForObject(this.Wrapper).ToInt32();
				return(pIntPtr);
			}
		}

        public virtual string ObjectType
        {
            get
            {
                // Proxy figures keep their type name's case; others are upper-cased, e.g. a type
                // named vdLine gives "VDLINE".
                if(this.Wrapper is MiviTro.Serialize.IvdProxyFigure)
                {
                    return this.Wrapper.GetType().Name;
                }
                else
                return this.Wrapper.GetType().Name.ToUpper();
            }
        }

		internal MiviTro.Professional.vdObjects.vdBaseObject Wrapper
		{
			get
			{
				vdBaseObject pObject = mObj;
				return (pObject);
			}
		}

		public object WrapperObject 
		{
			get
			{
				vdBaseObject pObject = Wrapper;
				return( pObject );
			}
		}
	}
}
