/*
 * Builds one property-grid descriptor for each indexed entry of the base collection, then returns
 * them in a fixed display order set by a name list.
 */
using WelmeDex;
using System;
using System.ComponentModel;
using PelteDor.PropertyGrid;

namespace PelteDor.PropertyClass
{
    public class CompClass : ProxyCompClass
    {
        /// <summary>
        /// The attributes argument is passed into each descriptor's constructor rather than used
        /// here to drop any entries from the list.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The array is sized from base.Count, so a count of zero yields an empty collection.
            CompPropertyDesc[] props = new CompPropertyDesc[base.Count];
            for (int i = 0; i < base.Count; i++)
            {
                // Descriptor i wraps entry i, so positions match before sorting.
                props[i] = new CompPropertyDesc(base[i], attributes);
            }

            //按部件设计软件的属性表里的显示顺序的namesort排序
            string[] namesort = new string[] {
                                        "ppName",
                                        "ppType",
                                        "ppModal",
                                        "ppMat",
                                        "ppThickness",
                                        "ppSpec",
                                        "ppConnect",
                                        "ppLay",
                                        "ppInstall",
                                        "ppHeat",
                                        "ppEqipNo",
                                        "ppTradMark",
                                        "ppStruc",
                                        "ppInspos",
                                        "ppFloors",
                                        "ppWeight",
                                        "ppInter",
                                        "ppUnit",
                                        "ppXs",
                                        "ppRemark",
                                        "ppSize",
                                        "ppLineWidth",
                                        "ppColor",
                                        "SCL"                                        
                                    };
            // Sort returns a new collection: names in namesort come first in array order, any
            // others follow in default order, and listed names not present are skipped.
            return new PropertyDescriptorCollection(props).Sort(namesort);
        }
    }
}
