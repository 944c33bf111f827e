// Stands in for the C++/CLI compiler's placement-new tag types (__clr_placement_new_t), one per
// anonymous namespace of the mixed assembly. Compiled into 153.
namespace c { internal struct __clr_placement_new_t { } }
namespace d { internal struct __clr_placement_new_t { } }
namespace g { internal struct __clr_placement_new_t { } }
namespace h { internal struct __clr_placement_new_t { } }
namespace i { internal struct __clr_placement_new_t { } }
namespace k { internal struct __clr_placement_new_t { } }
