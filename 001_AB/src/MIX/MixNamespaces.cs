// 錬成のファイルが using で指定している名前空間
// (CMix.OnClick: CommonTransitionData, TABLE / CMix.MixRun, CMMPresentScene, CUIMMPresent: Mix)
namespace CommonTransitionData
{
}

namespace TABLE
{
}

namespace Mix
{
}
