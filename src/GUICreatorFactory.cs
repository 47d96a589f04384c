/*
 * Builds a matched pair of objects for one target GUI toolkit: a converter, and an export manager
 * that is given that converter. The constructor creates the converter first because
 * GetGUIMLManager takes it as an argument. Both switches cover the same four enum values and fall
 * back to the wxPython classes for any other value.
 */
using System.Windows.Forms;

namespace guie
{
	internal class GUICreatorFactory
	{
        public ExportBase GUIMLManager;
        public ConvBase Convertor;

        public GUICreatorFactory(GuiTypeEnum factoryType)
		{
            Convertor = GetConvertor(factoryType);
            GUIMLManager =  GetGUIMLManager(factoryType, Convertor);
		}

        private ExportBase GetGUIMLManager(GuiTypeEnum factoryType, ConvBase Convertor)
        {
            switch (factoryType)
            {
                case GuiTypeEnum.wxPython:
                    return new ExportWxPython(Convertor);
                case GuiTypeEnum.wxRuby:
                    return new ExportWxRuby(Convertor);
                case GuiTypeEnum.wxPerl:
                    return new ExportWxPerl(Convertor);
                case GuiTypeEnum.IronPython:
                    return new ExportIronPython(Convertor);
                // Keeps the exporter in line with GetConvertor, whose default is also wxPython.
                default:
                    return new ExportWxPython(Convertor);
            }
        }



        private ConvBase GetConvertor(GuiTypeEnum factoryType)
        {
            switch (factoryType)
            {
                case GuiTypeEnum.wxPython:
                    return new ConvWxPython();
                case GuiTypeEnum.wxRuby:
                    return new ConvWxRuby();
                case GuiTypeEnum.wxPerl:
                    return new ConvWxPerl();
                case GuiTypeEnum.IronPython:
                    return new ConvIronPython();
                default:
                    return new ConvWxPython();
            }
        }
	}
}
