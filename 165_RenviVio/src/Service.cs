/*
 * Builds WPF controls at runtime from assemblies named by path: either a single MEF-composed
 * control, or a model, view-model and view triple described by an XML definition.
 * CreateMVVMControl parses the definition into the instance fields through InitForMVVM and builds
 * a composition host over a directory catalog. It then creates the model, view-model and view in
 * that order. The caller's sync object is registered in each host by its runtime type before any
 * part is resolved, and a null from any required step makes the public method return null.
 */
using System;
using System.Reflection;
using System.Windows;
using System.ComponentModel.Composition.Hosting;
using Solbetia.CompositionHost;
using Solbetia.Foundation.WPF.Core.Composite;
using NreAPI;
using System.Xml;

namespace RenviVio
{
    public class Service
    {
        /// <summary>
        /// Directory of the model assembly, which also serves as the catalog directory for the view
        /// and view-model hosts. It stays null if the model path has no backslash after its first
        /// character.
        /// </summary>
        private string _DirPath;
        private string _modelAssemblyPath;
        private string _viewAssemblyPath;
        private string _vmAssemblyPath;
        private string _modelClassName;
        private string _viewClassName;
        private string _vmClassName;

        /// <summary>
        /// MEF创建界面控件
        /// </summary>
        /// <param name="asmPath">程序集路径</param>
        /// <param name="className">运行时类名</param>
        /// <param name="sync">父容器</param>
        /// <returns></returns>
        public static object CreateMEFControl(string asmPath, string className, object sync)
        {
            var asm = Assembly.LoadFrom(asmPath);
            if (asm == null)
            {
                return null;
            }
            var argType = asm.GetType(className);
            if (argType == null)
            {
                return null;
            }
            // The catalog covers the folder holding the assembly, so asmPath needs at least one
            // backslash; with none, LastIndexOf gives -1 and Substring throws.
            var host = new CompositionHost(new DirectoryCatalog(asmPath.Substring(0, asmPath.LastIndexOf('\\'))));
            // A null sync throws here because GetType is called on it.
            host.RegisterInstance(sync.GetType(), sync);
            return host.GetInstance(argType);
        }
        /// <summary>
        /// 初始化MVVM结构
        /// </summary>
        /// <param name="rootDir">根文件夹</param>
        /// <param name="defxml">xml结构</param>
        private void InitForMVVM(string rootDir, string defxml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(defxml);
            // Attributes are read from the document's root element only.
            XmlNode root = doc.DocumentElement;
            if (root == null)
            {
                return;
            }
            // Each path is rootDir, a backslash and the attribute value, so a missing attribute
            // leaves a path ending in the bare backslash.
            _modelAssemblyPath = rootDir + "\\" + GetAttrVal(root, "modelAssemblyPath");
            _viewAssemblyPath = rootDir + "\\" + GetAttrVal(root, "viewAssemblyPath");
            _vmAssemblyPath = rootDir + "\\" + GetAttrVal(root, "vmAssemblyPath");
            _modelClassName = GetAttrVal(root, "modelClassName");
            _viewClassName = GetAttrVal(root, "viewClassName");
            _vmClassName = GetAttrVal(root, "vmClassName");
            // Example: rootDir "C:\App" and modelAssemblyPath "Models\M.dll" give
            // "C:\App\Models\M.dll" and a directory of "C:\App\Models". With no model attribute
            // the path is "C:\App\", and the directory becomes "C:\App".
            int index = _modelAssemblyPath.LastIndexOf('\\');
            if (index > 0)
            {
                _DirPath = _modelAssemblyPath.Substring(0, index);
            }
        }
        /// <summary>
        /// Returns the named attribute's value, or an empty string when the node lacks it, so the
        /// fields set from it are never null.
        /// </summary>
        private static string GetAttrVal(XmlNode node, string attrName)
        {
            XmlAttribute attribute = node.Attributes[attrName];
            if (attribute == null)
            {
                return "";
            }
            return attribute.Value;
        }

        /// <summary>
        /// MVVM容器
        /// </summary>
        /// <param name="rootPath">根目录</param>
        /// <param name="defXML">模板</param>
        /// <param name="sync">父容器</param>
        /// <param name="dev">运行时设备</param>
        /// <returns>WPF控件</returns>
        public static object CreateMVVMControl(string rootPath, string defXML, object sync, Device dev)
        {
            Service s = new Service();
            s.InitForMVVM(rootPath, defXML);
            var host = new CompositionHost(new DirectoryCatalog(s._DirPath));
            host.RegisterInstance(sync.GetType(), sync);
            object model = null;
            // The model is optional, and an empty or missing modelClassName skips it. A named
            // model that cannot be created aborts the whole build.
            if (!string.IsNullOrEmpty(s._modelClassName))
            {
                model = s.CreateModel(host, dev);
                if (model == null)
                {
                    return null;
                }
            }
            object vm = s.CreateVM(host);
            if (vm == null)
            {
                return null;
            }
            object view = s.CreateView(host);
            if (view == null)
            {
                return null;
            }
            // The model reaches the view-model only when the view-model derives from
            // ViewModelBase; otherwise the model is created but not passed on.
            var bv = vm as ViewModelBase;
            if (model != null && bv != null)
            {
                bv.InitializeModel(model);
            }
            // DataContext is set only on ContentControl views, and any other view type is returned
            // without it.
            var cnt = view as System.Windows.Controls.ContentControl;
            if (cnt != null)
            {
                cnt.DataContext = vm;
            }
            return view;
        }
        /// <summary>
        /// 构建运行视图
        /// </summary>
        /// <param name="host">MEF容器</param>
        /// <returns>视图</returns>
        private object CreateView(CompositionHost host)
        {
            var asm = Assembly.LoadFrom(_viewAssemblyPath);
            if (asm == null)
            {
                return null;
            }
            // A class name not found in the assembly yields null here, which makes
            // CreateMVVMControl return null.
            var argType = asm.GetType(_viewClassName);
            if (argType == null)
            {
                return null;
            }
            return host.GetInstance(argType);
        }
        /// <summary>
        /// 构建运行ViewModel
        /// </summary>
        /// <param name="host">MEF容器</param>
        /// <returns>ViewModel</returns>
        private object CreateVM(CompositionHost host)
        {
            var asm = Assembly.LoadFrom(_vmAssemblyPath);
            if (asm == null)
            {
                return null;
            }
            var argType = asm.GetType(_vmClassName);
            if (argType == null)
            {
                return null;
            }
            return host.GetInstance(argType);
        }
        /// <summary>
        /// 构建运行模型
        /// </summary>
        /// <param name="host">MEF容器</param>
        /// <param name="dev">运行时设备</param>
        /// <returns>运行时模型</returns>
        private object CreateModel(CompositionHost host, Device dev)
        {
            var asm = Assembly.LoadFrom(_modelAssemblyPath);
            if (asm == null)
            {
                return null;
            }
            var argType = asm.GetType(_modelClassName);
            if (argType == null)
            {
                return null;
            }
            // The model comes from RuntimeModelFactory with the device rather than from the MEF
            // host, so it is not composed from the catalog.
            return RuntimeModelFactory.Create(argType, dev);
        }
    }
}
