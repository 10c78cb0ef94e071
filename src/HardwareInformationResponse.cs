/*
 * Bundles hardware details: a list of Hardware entries, kernel versions and settings keyed by
 * enums, and statistics keyed by string. The constructor keeps the references it receives without
 * copying them, and the properties return those same mutable collections, so a caller who edits
 * one changes what this response reports.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SOLVEFEN.TimApi.Constants;


namespace SOLVEFEN.TimApi {
  public class HardwareInformationResponse {
    private List<Hardware> hardwares;
	private Dictionary<KernelType, String> kernelVersions;
	private Dictionary<SettingType, String> settings;
	private Dictionary<String, String> statistics;
    
    public HardwareInformationResponse(List<Hardware> hardwares, Dictionary<KernelType, String> kernelVersions, Dictionary<SettingType, String> settings, Dictionary<String, String> statistics) {
      this.hardwares = hardwares;
      this.kernelVersions = kernelVersions;
      this.settings = settings;
      this.statistics = statistics;
    }

    public List<Hardware> Hardwares {
      get { return hardwares; }
    }

    public Dictionary<KernelType, String> KernelVersions {
      get { return kernelVersions; }
    }

    public Dictionary<SettingType, String> Settings {
      get { return settings; }
    }

    public Dictionary<String, String> Statistics {
      get { return statistics; }
    }

    public override String ToString() {
      StringBuilder b = new StringBuilder();
      b.Append("HardwareInformationResponse(");
      
      // The list gets no label, unlike the maps after it. Append(object) calls the collection's
      // own ToString, which for List and Dictionary yields the type name rather than the entries,
      // and a null collection appends nothing.
      b.Append(hardwares);
      b.Append(" kernelVersions=");
      b.Append(kernelVersions);
      b.Append(" settings=");
      b.Append(settings);
      b.Append(" statistics=");
      b.Append(statistics);
      
      b.Append(')');

      return b.ToString();
    }
  }
}
