// Stand-in for the native SDK bridge's ad kinds (ads/billing/network/analytics SDK).
public enum AdType { UnityPlugin }
