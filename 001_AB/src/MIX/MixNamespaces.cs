// 錬成のファイルが using で指定している名前空間
// (CMix.3: CommonTransitionData, TABLE / CMix.4, CMMPresentScene, CUIMMPresent: Mix)
namespace CommonTransitionData
{
}

namespace TABLE
{
}

namespace Mix
{
}
